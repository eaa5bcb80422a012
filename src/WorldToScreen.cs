/*
 * Places this object in local space over its target's screen position, on a frame 720 units high
 * centred on the screen. It switches itself off once the target is null.
 */
using UnityEngine;

public class WorldToScreen : MonoBehaviour
{
    Transform thisTransform;
    public Transform targetTransform;
    private float screenH, ratioWH, shiftW, shiftH;

    void Awake()
    {
        thisTransform = transform;
    }

    void Start()
    {
        float screenWidth = (float)Screen.width;
        float screenHeight = (float)Screen.height;
        // Reduces to 720 / screenHeight, the same as screenH. At 1920x1080 both are 0.667, so the
        // screen corner (1920, 1080) maps to (640, 360).
        ratioWH = 720f * screenWidth / screenHeight / screenWidth;
        screenH = 720f / screenHeight;

        shiftW = screenWidth / 2f;
        shiftH = screenHeight / 2f;

    }

    void LateUpdate()
    {
        if (targetTransform != null)
        {
            Vector3 screenPosition = Camera.main.WorldToScreenPoint(targetTransform.position);
            thisTransform.localPosition = new Vector3((screenPosition.x - shiftW) * ratioWH, (screenPosition.y - shiftH) * screenH, 0);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    void GetTargetTransform(Transform _target)
    {
        targetTransform = _target;
    }
}
