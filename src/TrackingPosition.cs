/*
 * Copies refTransform's world position each frame, after all Update calls have moved it.
 */
using UnityEngine;

public class TrackingPosition : MonoBehaviour
{
    Transform thisTransform;
    public Transform refTransform;

    void Awake()
    {
        thisTransform = transform;
    }

    void LateUpdate()
    {
        thisTransform.position = refTransform.position;
    }
}
