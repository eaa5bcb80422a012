/*
 * Turns this object so its forward axis points at targetObject. Start does this once, and
 * LateUpdate repeats it each frame after all Update calls.
 */
using UnityEngine;

public class LookAtObject : MonoBehaviour
{
    public GameObject targetObject;

    Vector3 direction;
    void Start()
    {
        direction = targetObject.transform.position - transform.position;
        transform.rotation = Quaternion.LookRotation(direction);
    }

    void LateUpdate()
    {
        direction = targetObject.transform.position - transform.position;
        transform.rotation = Quaternion.LookRotation(direction);
    }
}
