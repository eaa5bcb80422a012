/*
 * Keeps a UI marker over a fixed world position, with an icon for the weapon type. LockonTarget
 * and WeaponType store the position and the type, and Start reads both, so both must be set before
 * Start runs; an unset position stays at the origin. Start reads the screen-mapping values once,
 * places the marker and picks the icon. LateUpdate then reprojects the stored position through the
 * main camera every frame.
 */
using UnityEngine;

/// <summary>
/// Reload mark.
/// 位置の描画のクラス.
/// </summary>
public class ReloadMark : MonoBehaviour
{
    // オブジェクトのTransformのキャッシュ用.
    private Transform thisTransform;

    // スクリーン上の位置.
    private Vector3 screenPos;
    
    // ターゲットの位置.
    private Vector3 targetPos;
    
    // 矢印の後ろのオブジェクト.
    private GameObject arrowBack;
    
    // スクリーンの高さ.
    private float screenH;
    
    // 画面比率.
    private float ratioWH;
    
    // 座標系の中心点をsettingから求めたもの(ズレの修正).
    private float shiftW, shiftH;
    
    // 武器のタイプ.
    private int weaponType;


    // Awake.
    private void Awake()
    {
        // トランスフォームのキャッシュ.
        thisTransform = transform;
    }


    // 最初のフレームの前.
    private void Start()
    {
        // 矢印の後ろのオブジェクトを取得.
        arrowBack = thisTransform.FindChild("ArrowBack").gameObject;
        
        // 座標系の中心点をsettingから求めたもの(ズレの修正).
        shiftW = ProjectDataControl.shiftW;
        // These values are copied once, so later changes in ProjectDataControl do not move this
        // marker. For example, screenPos.x 600, shiftW 480 and ratioWH 2 give a local x of 240.
        shiftH = ProjectDataControl.shiftH;
        
        // スクリーンの高さ.
        screenH = ProjectDataControl.screenH;
        
        // 画面比率.
        ratioWH = ProjectDataControl.ratioWH;
        
        // ロック終点の座標設定.
        screenPos = Camera.main.WorldToScreenPoint(targetPos);
        
        // 対象がカメラの画角に入っているか.
        if (screenPos.z > 0)
        {
            // 位置を設定.
            thisTransform.localPosition = new Vector3((screenPos.x - shiftW) * ratioWH, (screenPos.y - shiftH) * screenH, 0);
            
            // 矢印の後ろを非表示に.
            arrowBack.SetActive(false);
        }

        // 画角に入っていない場合.
        else
        {
            // Behind the camera the x offset is negated and y is pinned to -512 whatever the
            // target's height; screenPos.x 700 with shiftW 480 and ratioWH 1 gives x -220.
            thisTransform.localPosition = new Vector3(-(screenPos.x - shiftW) * ratioWH, -512, 0);
            
            // 矢印の後ろを表示.
            arrowBack.SetActive(true);
        }

        // 武器のタイプで分岐.
        switch (weaponType)
        {
            // 弾.
            case 1:
                // Only values 1, 2 and 3 enable an icon; the default 0 shows none.
                thisTransform.FindChild("IconBullet").active = true;
                break;

            // ミサイル.
            case 2:
                thisTransform.FindChild("IconMissile").active = true;
                break;

            // ブースター.
            case 3:
                thisTransform.FindChild("IconBooster").active = true;
                break;
        }
    }


    // update.
    private void LateUpdate()
    {
        // ロック終点座標計算.
        screenPos = Camera.main.WorldToScreenPoint(targetPos);

        // 対象がカメラの画角に入っているか.
        if (screenPos.z > 0)
        {
            // 位置を修正.
            thisTransform.localPosition = new Vector3((screenPos.x - shiftW) * ratioWH, (screenPos.y - shiftH) * screenH, 0);
            
            // 矢印の後ろを非表示に.
            arrowBack.SetActive(false);
        }

        // 画角に入っていない場合.
        else
        {
            // Uses the same mapping as Start, repeated each frame so the marker follows camera
            // movement toward the stored, unmoving position.
            thisTransform.localPosition = new Vector3(-(screenPos.x - shiftW) * ratioWH, -512, 0);
            
            // 矢印の後ろを表示.
            arrowBack.SetActive(true);
        }
    }


    // ロックオンターゲット.
    private void LockonTarget(Vector3 _pos)
    {
        // 位置を覚える.
        targetPos = _pos;
    }


    // どの装備がロックオンされたのか.
    private void WeaponType(int _type)
    {
        // タイプを覚える.
        weaponType = _type;
    }
}
