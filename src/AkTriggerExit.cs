using UnityEngine;

/// ---------------------------------------------------------------------
///
/// <summary>
/// This script sends an event to Wwise when a collider exits a trigger.
/// </summary>
///
/// ---------------------------------------------------------------------
public class AkTriggerExit : AkTriggerBase
{
    public GameObject triggerObject;

	void OnTriggerExit( Collider in_other )
    {
        // Same filter as on enter: a null triggerObject lets any collider leaving the trigger fire
        // the delegate.
        if ( triggerDelegate != null
            && ( triggerObject == null || triggerObject == in_other.gameObject ) )
        {
            triggerDelegate( in_other.gameObject );
        }
    }
}
