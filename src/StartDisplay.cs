/*
 * Plays an expanding ring effect from clones of startDisplayRec parented to this object. On each
 * unpaused frame while radius is under 600, the radius grows by speed and a ring of clones is
 * spawned, one every angleStep degrees. Clones are never destroyed here. With the defaults, the
 * first ring has radius 60 and 14 clones, and the last has radius 610, twelve frames in.
 */
using UnityEngine;

/// <summary>
/// Start display.
/// ゲームが開始される際の演出用のクラス.
/// </summary>
public class StartDisplay : MonoBehaviour
{
    public GameObject startDisplayRec;

    private Vector3 createPosition;
    private int radius = 10;

    public int speed = 50;
    private int angleStep = 26;
    public int speed2 = 10;

    // Update.
    private void Update()
    {
        // ポーズ中でない,且つradiusが600未満の場合.
        if (Time.timeScale != 0 && radius < 600)
        {
            // 半径を増やしていく.
            radius += speed;
            
            // 0~360の範囲で一定間隔ずつ.
            for (int i = 0; i < 360; i += angleStep)
            {
                // i is in degrees, so it is converted to radians before cos and sin.
                float x = (Mathf.Cos(i * Mathf.Deg2Rad) * radius);
                float y = (Mathf.Sin(i * Mathf.Deg2Rad) * radius);

                // 生成する位置を設定.
                createPosition = new Vector3(x, y, 0);

                // クローン生成.
                GameObject obj = Instantiate(startDisplayRec, startDisplayRec.transform.position, transform.rotation) as GameObject;
                
                // 親をこのTransformに設定.
                obj.transform.parent = transform;
                
                // ローカルでのサイズを設定.
                obj.transform.localScale = Vector3.one;
                
                // ローカルでの位置を設定.
                obj.transform.localPosition = createPosition;
            }

            // angleStepが6以下でなければ処理.
            if (angleStep > 6)
            {
                // With the defaults angleStep goes 26, 16, 6 and then stays at 6, so later rings
                // hold 60 clones.
                angleStep -= speed2;
            }
        }
    }
}
