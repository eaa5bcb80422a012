using UnityEngine;

/// <summary>
/// Reparents before any Start runs.
/// </summary>
public class LinkParent : MonoBehaviour
{
    public Transform parentObject;

    // Use this for initialization
    void Awake()
    {
        transform.parent = parentObject;
    }


}
