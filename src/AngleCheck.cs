using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Sorts the angle from the self object to the target into a flank by 90 degree sectors.
/// </summary>
public static class AngleCheck
{
    // Get current angle
    static public Flank GetAngle(GameObject _self, GameObject _target)
    {
        float angleFloat;
        // The bearing of the target from self's facing. Vector3.Angle gives 0 to 180 only, so
        // either side reads as right, the 225 to 315 left sector below can never be reached and
        // 180 falls to rear.
        angleFloat = Vector3.Angle(_self.transform.forward, _target.transform.position - _self.transform.position);


        Debug.Log(angleFloat + " angle between " + _self + " and " + _target);

        // If the angle is between the two ranges, it is deteremined the player is in that area

        if (angleFloat >= 45 && angleFloat < 135)
        {
            //  "RIGHT";
            return Flank.right;
        }
        else if (angleFloat >= 135 && angleFloat < 225)
        {
            // "REAR";
            return Flank.rear;
        }
        else if (angleFloat >= 225 && angleFloat < 315)
        {
            //  "LEFT";
            return Flank.left;
        }
        else
        {
            //  "FRONT";
            return Flank.None;
        }
    }
}
