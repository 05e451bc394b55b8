/*
 * Fades whatever stands between this object and the player. Each Update casts one ray, and a hit
 * whose renderer uses objectFadeShader has its _Alpha lowered toward transparency while the
 * previously faded object climbs back toward 1. obj holds the object now faded, and mustFadeBack
 * marks that a fade is active, so the next frame without such a hit restores it. Each fade
 * coroutine compares its object with obj after every step to end itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerViewObstructionDetection : MonoBehaviour
{

    Vector3 raycastTo;
    public GameObject player;
    public Shader objectFadeShader;
    public float transparency;
    GameObject obj;
    bool mustFadeBack;


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Adding 1 to y aims the ray at a point one unit above the player's position.
        raycastTo = player.transform.position - transform.position;
        raycastTo.y += 1;

        RaycastHit hit;

        // Hits only the two named layers within 30 units; any hit but a fade-shader object, or
        // no hit, fades the last obstruction back.
        if ((Physics.Raycast(transform.position, raycastTo, out hit, 30, ((1 << LayerMask.NameToLayer("Inanimate Object")) | (1 << LayerMask.NameToLayer("Player"))))))
        {
            GameObject thingObstructingView = hit.collider.gameObject;

            if (thingObstructingView.GetComponent<Renderer>() != null)
            {
                foreach (Material mat in thingObstructingView.GetComponent<Renderer>().materials)
                {
                    if (mat.shader == objectFadeShader)
                    {
                        mustFadeBack = true;

                        // A fade starts only when the obstruction changes. StopCoroutine with a
                        // fresh enumerator stops nothing; each fade ends itself once its object
                        // starts or stops blocking the view.
                        if (thingObstructingView != obj)
                        {
                            if (obj != null)
                            {
                                StopCoroutine(FadeOut(obj));
                                StartCoroutine(FadeIn(obj));
                            }
                            obj = thingObstructingView;
                            StopCoroutine(FadeIn(obj));
                            StartCoroutine(FadeOut(obj));
                        }
                    }
                }
                // Returning here keeps the current fade in place while the same object still
                // blocks the view.
                if (thingObstructingView == obj)
                {
                    return;
                }
            }
        }

        if (mustFadeBack)
        {
            mustFadeBack = false;
            StopCoroutine(FadeOut(obj));
            StartCoroutine(FadeIn(obj));
            // Clearing obj lets the next blocking object start a fresh fade and lets FadeIn run to
            // the end.
            obj = null;
        }
    }

    IEnumerator FadeIn(GameObject obj)
    {
        Material[] mats = obj.GetComponent<Renderer>().materials;

        foreach (Material mat in mats)
        {
            if (mat.shader == objectFadeShader)
            {
                while (mat.GetFloat("_Alpha") < 1)
                {
                    mat.SetFloat("_Alpha", mat.GetFloat("_Alpha") + 0.1f);
                    yield return new WaitForSeconds(0.001f);
                    // Stops once this object is faded out again, leaving FadeOut in charge of it.
                    if (obj == this.obj)
                    {
                        yield break;
                    }
                }
            }
        }
    }

    IEnumerator FadeOut(GameObject obj)
    {
        Material[] mats = obj.GetComponent<Renderer>().materials;

        foreach (Material mat in mats)
        {
            if (mat.shader == objectFadeShader)
            {
                while (mat.GetFloat("_Alpha") > transparency)
                {
                    // Steps of 0.1 run while alpha is above transparency, so alpha can end up to
                    // 0.1 below it.
                    mat.SetFloat("_Alpha", mat.GetFloat("_Alpha") - 0.1f);
                    yield return new WaitForSeconds(0.001f);
                    // Stops once obj has moved to another object or been cleared, so it does not
                    // fight the FadeIn for this object.
                    if (obj != this.obj)
                    {
                        yield break;
                    }
                }
            }
        }
    }


    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawRay(transform.position, raycastTo);  
    }
}
