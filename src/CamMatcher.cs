using UnityEngine;

/// <summary>
/// Copies the main camera's field of view every frame so this camera's framing matches it.
/// </summary>
public class CamMatcher : MonoBehaviour
{
    void Start()
    {
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // Runs in LateUpdate so any field-of-view change made to the main camera during Update is
        // already applied.
        GetComponent<Camera>().fieldOfView = Camera.main.fieldOfView;
    }
}
