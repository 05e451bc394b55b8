/*
 * Draws this object's BoxCollider as a wire cube in the editor Scene view, in the colour
 * WireColor.
 */
using UnityEngine;

public class CubeColliderDisplay : MonoBehaviour
{
    public Color WireColor = Color.yellow;


    void OnDrawGizmos()
    {
        Gizmos.color = WireColor;
        // The local-to-world matrix lets the collider's local center and size follow the object's
        // position, rotation and scale.
        Gizmos.matrix = transform.localToWorldMatrix;
        Gizmos.DrawWireCube(GetComponent<BoxCollider>().center, GetComponent<BoxCollider>().size);
    }
}
