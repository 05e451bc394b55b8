using UnityEngine;

/// ---------------------------------------------------------------------
///
/// <summary>
/// This script sends an event to Wwise when a collider enters a trigger.
/// </summary>
///
/// ---------------------------------------------------------------------
public class AkTriggerEnter : AkTriggerBase
{
    public GameObject triggerObject;

    void OnTriggerEnter( Collider in_other )
    {
        // Fires only when a handler is attached and, if triggerObject is set, only for that one
        // object.
        if ( triggerDelegate != null
            && ( triggerObject == null || triggerObject == in_other.gameObject ) )
        {
            triggerDelegate( in_other.gameObject );
        }
    }
}
