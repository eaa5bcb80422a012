/*
 * Shows power-level marks for the gun and the missile once, at Start, from the values in
 * ProjectDataControl. Each check is independent and strict, so a power above 160 shows both the
 * level 2 and level 3 marks, while exactly 160 shows only level 2. Nothing here hides a mark
 * again.
 */
using UnityEngine;

/// <summary>
/// Weapons power level.
/// パワーに応じて、武器のマークを表示するかの処理.
/// </summary>
public class WeaponsPowerLevel : MonoBehaviour
{
    // Start.
    private void Start()
    {
        // 武器のパワーが2の場合.
        if (110 < ProjectDataControl.gunPower)
        {
            gameObject.transform.FindChild("gunMark2").gameObject.SetActive(true);
        }
        
        // 武器のパワーが3の場合.
        if (160 < ProjectDataControl.gunPower)
        {
            gameObject.transform.FindChild("gunMark3").gameObject.SetActive(true);
        }
        
        // ミサイルのパワーが2の場合.
        if (110 < ProjectDataControl.missilePower)
        {
            gameObject.transform.FindChild("missileMark2").gameObject.SetActive(true);
        }
        
        // ミサイルのパワーが3の場合.
        if (160 < ProjectDataControl.missilePower)
        {
            gameObject.transform.FindChild("missileMark3").gameObject.SetActive(true);
        }
    }
}
