using UnityEngine;

//This class is for making sprites always face the players camera, making them appear convincingly 3 dimensional
public class SpriteBillboard : MonoBehaviour
{
    /// <summary>
    /// Added to the flipped camera forward. Unity normalises forward, so a zero offset faces the
    /// camera exactly.
    /// </summary>
    public Vector3 offset;

    private void LateUpdate()
    {
        //Graph the gameobjects transform and change forward direction by the inverse of the camera forward direction, mostly looking good!
        transform.forward = -Camera.main.transform.forward + offset;

        //Debug
        Debug.Log(transform.forward);
    }

    //Debug gizmo line from the sprite towards the camera.
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.gray;
        Vector3 pos = Camera.main.transform.position;
        // The line ends at the camera's x and z but at a fixed height of 1.
        Gizmos.DrawLine(transform.position, new Vector3(pos.x, 1, pos.z));
    }
}
