/*
 * Gizmo helpers that draw on the XZ plane: a wire arc outlined as a pie slice, and a full circle
 * raised by a height offset. Both build their shape from straight line segments between points on
 * the circle.
 */
using UnityEngine;

public class GizmosExtensions
{
    private GizmosExtensions()
    {

    }

    public static void DrawWireArc(Vector3 position, Vector3 dir, float anglesRange, float radius, float maxSteps = 20)
    {
        var srcAngles = GetAnglesFromDir(position, dir);
        var initialPos = position;
        var posA = initialPos;
        // The arc is split into maxSteps pieces centred on dir. A 90 degree range with 20 steps
        // gives 4.5 degree steps, starting 45 degrees to one side.
        var stepAngles = anglesRange / maxSteps;
        var angle = srcAngles - anglesRange / 2;

        // The first segment runs from the centre to the first arc point, and the last line returns
        // to the centre, so the slice is closed.
        for (int i = 0; i <= maxSteps; i++)
        {
            var rad = Mathf.Deg2Rad * angle;
            var posB = initialPos;
            posB += new Vector3(radius * Mathf.Cos(rad), 0, radius * Mathf.Sin(rad));

            Gizmos.DrawLine(posA, posB);

            angle += stepAngles;
            posA = posB;
        }
        Gizmos.DrawLine(posA, initialPos);
    }

    /// <summary>
    /// Returns dir's heading in degrees on the XZ plane, measured from +X toward +Z. Position
    /// cancels out and y is ignored.
    /// </summary>
    static float GetAnglesFromDir(Vector3 position, Vector3 dir)
    {
        var forwardLimitPos = position + dir;
        var srcAngles = Mathf.Rad2Deg * Mathf.Atan2(forwardLimitPos.z - position.z, forwardLimitPos.x - position.x);
        return srcAngles;
    }

    public static void Draw2DCircle(Vector3 pivot, float radius = 5, float yOffset = 1)
    {
        var angle = 0.0f;


        float posX = radius * Mathf.Cos(angle);
        float posY = radius * Mathf.Sin(angle);
        var initPos = pivot + new Vector3(posX, yOffset, posY);
        var posA = initPos;
        var posB = initPos;


        // Steps 0.1 radians at a time, giving 62 points after the start. The final line back to
        // initPos closes the gap left before 2π.
        for (angle = 0.1f; angle < 2 * Mathf.PI; angle += 0.1f)
        {
            posX = radius * Mathf.Cos(angle);
            posY = radius * Mathf.Sin(angle);
            posB = pivot + new Vector3(posX, yOffset, posY);

            Gizmos.DrawLine(posA, posB);

            posA = posB;
        }
        Gizmos.DrawLine(posA, initPos);
    }
}
