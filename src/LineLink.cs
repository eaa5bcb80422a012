using UnityEngine;

/// <summary>
/// Stretches along local Z so the object spans to the target; the factor 10 fits a
/// mesh 0.1 units long.
/// </summary>
public class LineLink : MonoBehaviour
{
    public GameObject targetObject;

    Vector3 direction;
    float distance;
    void Start()
    {
        direction = targetObject.transform.position - transform.position;
        distance = direction.magnitude;
        transform.rotation = Quaternion.LookRotation(direction);
    }

    void LateUpdate()
    {
        direction = targetObject.transform.position - transform.position;
        distance = direction.magnitude;
        // LookRotation with a zero vector logs a warning when the two positions coincide.
        transform.rotation = Quaternion.LookRotation(direction);

        transform.localScale = new Vector3(1f, 1f, distance*10f);
    }
}
