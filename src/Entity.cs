/*
 * Abstract base for scene entities. On Awake it searches the direct children for one tagged Model
 * and stores it in model.
 */
using UnityEngine;

public abstract class Entity : MonoBehaviour
{
    public GameObject model;
    protected virtual void Awake()
    {
        foreach (Transform child in gameObject.transform)
        {
            // If several children carry the tag, the last one wins. The log runs once for each
            // child without the tag, even when a Model child exists.
            if (child.tag == "Model")
            {
                model = child.gameObject;

            }
            else
            {
                Debug.Log("Model not found on gameobject:" + gameObject.name + "! Check if model has tag 'Model'");
            }
        }
    }

    void Update()
    {

    }
}
