/*
 * Keeps Target pointing at the actor whose collider most recently entered this trigger, found as
 * the nearest ancestor tagged Actor. Otherwise Target is an empty placeholder object named
 * Nothing. From Start, collisions with the colliders under this object's grandparent are ignored.
 */
using UnityEngine;

public class ActorAttackTargeting : MonoBehaviour
{
    [Range(0.1f, 5f)]
    [SerializeField] float timeReset = 0.8f;
    public GameObject Target;

    ActorRotation actorModelRotation;
    [SerializeField] float timer;

    [SerializeField] GameObject self;
    [SerializeField] Collider[] ignoreColliders;

    public GameObject placeHolder;

    
    void Start()
    {
        // The placeholder stands in when nothing is targeted, so Target always holds an object.
        placeHolder = new GameObject();
        placeHolder.name = "Nothing";
        Target = placeHolder;
        ignoreColliders = transform.parent.parent.GetComponentsInChildren<Collider>();
        foreach (Collider c in ignoreColliders)
        {
            Physics.IgnoreCollision(c, GetComponent<Collider>(), true);
        }
        timer = timeReset;
    }

    public void OnTriggerEnter(Collider other)
    {
        Target = VerifyTarget(other);
    }
    
    public GameObject FindParentWithTag(GameObject childObject, string tag)
    {
        Transform t = childObject.transform;
        // The walk starts at the parent, so the collider's own object is never tested. With no
        // tagged ancestor it returns null, and VerifyTarget falls back to the placeholder.
        while (t.parent != null)
        {
            if (t.parent.tag == "Actor")
            {
                return t.parent.gameObject;
            }
            t = t.parent.transform;
        }
        return null; // Could not find a parent with given tag.
    }

    public GameObject VerifyTarget(Collider _other)
    {
        //If the ray or cone collides with an object, check if it's a valid target. 
        GameObject actorCheck =  FindParentWithTag(_other.gameObject, "Actor");
        if (actorCheck)
        {
            return (actorCheck);
        }
        return placeHolder;
    }

    private void OnTriggerStay(Collider other)
    {
        
    }

    /// <summary>
    /// Any collider leaving clears the target, even if another is still inside.
    /// </summary>
    public void OnTriggerExit(Collider other)
    {
        Target = placeHolder;
    }

    bool clock()
    {
        if (timer > 0)
        {
            timer -= Time.deltaTime;
            return true;
        }
        else
            return false;
    }
}
