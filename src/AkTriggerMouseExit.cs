using UnityEngine;

/// ---------------------------------------------------------------------
///
/// <summary>
/// This script sends an event to Wwise on mouse exit.
/// </summary>
///
/// ---------------------------------------------------------------------
public class AkTriggerMouseExit : AkTriggerBase
{
	void OnMouseExit()
    {
        // As with the other mouse hooks, the delegate is called with null.
        if ( triggerDelegate != null )
        {
            triggerDelegate( null );
        }
	}
}
