/*
 * Scrolls the main texture by adding flowU and flowV per second. flowSpeed multiplies the total
 * offset, not the rate of change.
 */
using UnityEngine;

public class UVflow : MonoBehaviour
{
    public float flowU;
    public float flowV;
    public float flowSpeed = 1;
    float offsetU;
    float offsetV;

    void Update()
    {
        offsetU += flowU * Time.deltaTime;
        offsetV += flowV * Time.deltaTime;

        renderer.material.SetTextureOffset("_MainTex", new Vector2(offsetU * flowSpeed, offsetV * flowSpeed));
    }
}
