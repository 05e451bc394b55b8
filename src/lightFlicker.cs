/*
 * Makes a light's intensity swing above and below its starting value along a sine wave whose phase
 * advances at a randomly varied rate.
 */
using UnityEngine;

public class lightFlicker : MonoBehaviour
{
    public float flickerIntensity = 0.2f;
    public float flickersPerSecond = 3.0f;
    public float speedRandomness = 1.0f;

    float time;
    float startingIntensity;

    new Light light;
    void Start()
    {
        light = GetComponent<Light>();
        startingIntensity = light.intensity;
    }

    void Update()
    {
        // With speedRandomness 1 the step factor ranges from 0 to 2, so the phase can pause or run
        // at double speed. Values above 1 can make it step backward.
        time += Time.deltaTime * (1 - Random.Range(-speedRandomness, speedRandomness)) * Mathf.PI;
        light.intensity = startingIntensity + Mathf.Sin(time * flickersPerSecond) * flickerIntensity;
    }
}
