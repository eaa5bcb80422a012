/*
 * Widens the object by screen aspect against ratio. A 4:3 screen gives 1.333 / 1.78, about 0.75.
 */
using UnityEngine;

public class UiStretch : MonoBehaviour
{
    private float screenH;
    private float ratioWH;
    public float ratio = 1.78f;
    void Awake()
    {
        float _screenWidth = (float)Screen.width;
        float _screenHeight = (float)Screen.height;

        float _ratio = _screenWidth / _screenHeight;

        transform.localScale = new Vector3(_ratio / ratio, 1f, 1f);
    }
}
