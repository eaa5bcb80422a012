using UnityEngine;

public class TransformNoiseScale : MonoBehaviour
{
    Transform thisTransform;
    public float scaleValocity = 1.0f;
    Vector3 _scale;
    // Use this for initialization
    void Awake()
    {
        thisTransform = transform;
        _scale = gameObject.transform.localScale;
    }

    // Update is called once per frame
    void Update()
    {
        // Stops the flicker while the game is paused with timeScale 0.
        if (Time.deltaTime == 0) return;
        
        // Values of scaleValocity below 1 shrink the scale instead.
        thisTransform.localScale = _scale*Random.Range(1f, scaleValocity);

    }
}
