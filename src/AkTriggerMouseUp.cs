using UnityEngine;

/// ---------------------------------------------------------------------
///
/// <summary>
/// This script sends an event to Wwise on mouse up.
/// </summary>
///
/// ---------------------------------------------------------------------
public class AkTriggerMouseUp : AkTriggerBase
{
	void OnMouseUp()
    {
        // Fires only if a delegate is attached; its argument is always null.
        if ( triggerDelegate != null )
        {
            triggerDelegate( null );
        }
	}
}
