using UnityEngine;

public class TransformNoiseRotation : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Range is uneven: -20 to 30 degrees about local X, random every frame.
        transform.localRotation = Quaternion.Euler(Random.Range(-20f, 30f), 0, 0);
    }
}
