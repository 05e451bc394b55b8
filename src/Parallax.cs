using UnityEngine;

/// <summary>
/// Sets a constant sideways drift on a Rigidbody2D, so this object moves on its own without
/// following the camera.
/// </summary>
public class Parallax : MonoBehaviour
{
    float length, startpos;
    public GameObject cam;
    public float parallaxEffect;

    // Start is called before the first frame update
    void Start()
    {
        // A parallaxEffect of 1 gives zero velocity, 0 gives 1 unit per second, and values above 1
        // reverse the direction.
        GetComponent<Rigidbody2D>().velocity = new Vector3(1-parallaxEffect,0,0);
    }

    private void FixedUpdate()
    {
        
    }
}
