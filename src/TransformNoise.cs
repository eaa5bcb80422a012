/*
 * Shakes this object around the local position it had in Awake. Each frame draws a new offset from
 * that start, so the jitter never drifts.
 */
using UnityEngine;

public class TransformNoise : MonoBehaviour
{
    Transform thisTransform;
    public float noiseValue;
    Vector3 startPosition;
    // Use this for initialization
    void Awake()
    {
        thisTransform = transform;
        startPosition = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        // Each axis is drawn separately, within ±noiseValue.
        thisTransform.localPosition = startPosition + 
            new Vector3(Random.Range(-noiseValue, noiseValue), Random.Range(-noiseValue, noiseValue), Random.Range(-noiseValue, noiseValue));
    }
}
