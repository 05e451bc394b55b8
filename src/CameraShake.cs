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
    private Vector3 shakeOffset;

    void Awake()
    {
        timer = shakeDuration;
        camTransform = GetComponent<Transform>();
    }
    void LateUpdate()
    {
        if (timer > 0)
        {
            // Last frame's offset is taken back before the next is added, so the transform shakes
            // about its position instead of drifting away.
            camTransform.localPosition -= shakeOffset;
            shakeOffset = Random.insideUnitSphere * shakeAmount;
            camTransform.localPosition += shakeOffset;
            timer -= Time.deltaTime;
        }
        else
        {
            camTransform.localPosition -= shakeOffset;
            shakeOffset = Vector3.zero;
            // Rearmed before disabling so the next enable runs a full duration.
            timer = shakeDuration;
            this.enabled = false;
            return;

        }





    }
}
