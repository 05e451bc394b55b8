using UnityEngine;

/// ---------------------------------------------------------------------
///
/// <summary>
/// This script sends an event to Wwise on mouse down.
/// </summary>
///
/// ---------------------------------------------------------------------
public class AkTriggerMouseDown : AkTriggerBase
{
	void OnMouseDown()
    {
        // Mouse events carry no other object, so the delegate always receives null.
        if ( triggerDelegate != null )
        {
            triggerDelegate( null );
        }
	}
}
