using UnityEngine;

/// <summary>
/// Behaviour for the credits scene; neither method does any work.
/// </summary>
public class Credits : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
