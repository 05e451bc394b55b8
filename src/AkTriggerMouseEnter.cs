using UnityEngine;

/// ---------------------------------------------------------------------
///
/// <summary>
/// This script sends an event to Wwise on mouse enter.
/// </summary>
///
/// ---------------------------------------------------------------------
public class AkTriggerMouseEnter : AkTriggerBase
{
	void OnMouseEnter()
    {
        // Nothing collides here, so null is passed in place of a game object.
        if ( triggerDelegate != null )
        {
            triggerDelegate( null );
        }
	}
}
