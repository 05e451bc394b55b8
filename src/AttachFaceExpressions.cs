using UnityEngine;

public class AttachFaceExpressions : MonoBehaviour
{
    public GameObject headBone;
    public GameObject faceExpressionsPrefab;
    // Start is called before the first frame update
    void Start()
    {
        // Parents the face object to the head bone so it follows the head animation.
        faceExpressionsPrefab.transform.parent = headBone.transform;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
