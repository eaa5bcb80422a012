using UnityEngine;

/// <summary>
/// Offsets accumulate without bound; flowSpeed scales the total, not the rate.
/// </summary>
public class UVflow : MonoBehaviour
{
    public float flowU;
    public float flowV;
    public float flowSpeed = 1;
    float tempU;
    float tempV;

    void Update()
    {
        tempU += flowU * Time.deltaTime;
        tempV += flowV * Time.deltaTime;

        renderer.material.SetTextureOffset("_MainTex", new Vector2(tempU * flowSpeed, tempV * flowSpeed));
    }
}
