using UnityEngine;

/// <summary>
/// Shakes the transform it sits on for shakeDuration seconds, then disables itself so it can be
/// re-enabled for the next shake.
/// </summary>
public class CameraShake : MonoBehaviour
{
    private Transform camTransform;
    public float shakeDuration = 0.1f;
    public float shakeAmount = 0.05f;

    private float timer;

    void Awake()
    {
        timer = shakeDuration;
        camTransform = GetComponent<Transform>();
    }
    void LateUpdate()
    {
        if (timer > 0)
        {
            // Offsets accumulate each frame and are never undone, so the transform drifts from its
            // start position.
            camTransform.localPosition += Random.insideUnitSphere * shakeAmount;
            timer -= Time.deltaTime;
        }
        else
        {
            // Rearmed before disabling so the next enable runs a full duration.
            timer = shakeDuration;
            this.enabled = false;
            return;

        }





    }
}
