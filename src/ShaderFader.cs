using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each LateUpdate casts from every actor to the camera and eases any Entity blocking that line
/// toward the dither colour and low opacity; objects no longer blocking ease back and leave the
/// store once fully reverted.
/// </summary>
public class ShaderFader : MonoBehaviour
{
    [SerializeField]
    List<GameObject> NewObstacles = new();
    [SerializeField]
    Color ditherColor = new Color(0.25f, 0.1f, 1, 1);
    [SerializeField]
    Color RevertColor = Color.white;
    [Range(0.016f, 1)][SerializeField]
    float fadeSpeed = 0.05f;
    [Range(0.016f, 1)][SerializeField]
    float revertFadeSpeed = 0.025f;
    [Range(0.2f, 1)][SerializeField]
    float opacityMin = 0.2f;

    public List<GameObject> Actors;
    [SerializeField]
    List<GameObject> StoredObstacles;
    [SerializeField]
    List<GameObject> MarkedForDeletion;

    void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;

        foreach (GameObject actor in Actors)
        {
            Vector3 directionToTarget = Camera.main.transform.position - actor.transform.position;
            directionToTarget.Normalize();

            Gizmos.DrawRay(actor.transform.position, directionToTarget);
        }
    }
    void Start()
    {
        Actors = Blackboard.instance.Actors;
    }

    void LateUpdate()
    {
        // Clear Temporary Lists
        NewObstacles.Clear();
        MarkedForDeletion.Clear();

        // Cache Actors from blackboard
        Actors = Blackboard.instance.Actors;

        // Search for new obstacles
        foreach (GameObject actor in Actors)
        {
            Vector3 directionToTarget = Camera.main.transform.position - actor.transform.position;
            float distance = Vector3.Magnitude(directionToTarget);
            directionToTarget.Normalize();

            // Extend the ray slightly past the camera
            distance++;

            RaycastHit[] objectsHit;

            // RaycastAll returns every hit, not only the nearest, so all layers between actor and
            // camera fade.
            objectsHit = Physics.RaycastAll(actor.transform.position, directionToTarget, distance);
            foreach (RaycastHit hit in objectsHit)
            {
                GameObject hitObject = hit.collider.gameObject;

                // Check for new obstacles blocking the view of an actor
                if (!NewObstacles.Contains(hitObject) && hitObject.GetComponent<Entity>() && hitObject.tag != "Actor")
                {
                    NewObstacles.Add(hitObject);

                    if (!StoredObstacles.Contains(hitObject))
                    {
                        StoredObstacles.Add(hitObject);
                    }
                }
            }
        }

        // Itterate through stored dithered objects
        foreach (GameObject storedObstacle in StoredObstacles)
        {
            if (NewObstacles.Contains(storedObstacle))
            {
                // Fade objects that are obscuring the actor if they are not already dithered
                Fade(storedObstacle);
            }
            else
            {
                // Reset objects that are no longer obscuring the actor
                RevertFade(storedObstacle);
            }
        }

        // Cleanup stored objects array to free memory
        foreach (GameObject obj in MarkedForDeletion)
        {
            if (StoredObstacles.Contains(obj))
            {
                StoredObstacles.Remove(obj);
            }
        }
    }

    void Fade(GameObject _obj)
    {
        Material[] mats = _obj.GetComponent<Entity>().model.GetComponentInChildren<Renderer>().materials;

        foreach (Material mat in mats)
        {
            // grab the color alpha and opacity value
            Color currentColor = mat.GetColor("_AlbedoColor");
            float currentOpacity = mat.GetFloat("_Opacity");

            // Set the color by interpolating the object color toward the dither color and interpolate opacity towards the minimum opacity value
            mat.SetColor("_AlbedoColor", Color.Lerp(currentColor, ditherColor, fadeSpeed));
            mat.SetFloat("_Opacity", Mathf.Lerp(currentOpacity, opacityMin, fadeSpeed));
            Debug.Log("FADING: opacity: " + currentOpacity + " /  " + opacityMin);
        }
    }

    void RevertFade(GameObject _obj)
    {
        Material[] mats = _obj.GetComponent<Entity>().model.GetComponentInChildren<Renderer>().materials;

        // Tracks whether every material has fully reverted
        bool IntactMaterial = true;

        foreach (Material mat in mats)
        {
            // grab the color and opacity value
            Color currentColor = mat.GetColor("_AlbedoColor");
            float currentOpacity = mat.GetFloat("_Opacity");

            // Set the color by interpolating the dither color toward the revert color and interpolate opacity towards the maximum (1)
            mat.SetColor("_AlbedoColor", Color.Lerp(currentColor, RevertColor, revertFadeSpeed));
            mat.SetFloat("_Opacity", Mathf.Lerp(currentOpacity, 1, revertFadeSpeed));

            // If the material has not reverted yet, keep the object stored; otherwise snap it to the revert color and full opacity
            if (currentColor != RevertColor)
            {
                IntactMaterial = false;
            }
            else
            {
                mat.SetColor("_AlbedoColor", RevertColor);
                mat.SetFloat("_Opacity", 1f);
            }
        }

        if (IntactMaterial)
        {
            Debug.Log(_obj + " removed");
            // Removed only when every material is back to the revert color.
            MarkedForDeletion.Add(_obj);
        }
    }
}
