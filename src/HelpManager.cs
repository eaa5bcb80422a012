/*
 * Runs a weapon demonstration against five targets. Each public DoWeapon method puts the targets
 * back in place, moves a selection marker, writes a description and shows DisableButton. It then
 * fires one weapon from the player, and WaitSecButton hides DisableButton again after a delay set
 * per weapon. Missiles, mines and the B2 effect are new instances, while weaponB1 is an existing
 * object that is switched on and off. ResetAll, also run from Start, stops the player animation,
 * hides the targets, parks the marker off screen and clears the text.
 */
using UnityEngine;
using System.Collections;

public class HelpManager : MonoBehaviour
{
    public GameObject player;
    public GameObject enemyGroup;
    public GameObject weaponA1;
    public GameObject weaponA2;
    public GameObject weaponB1;
    public GameObject weaponB2;

    /// <summary>
    /// Home spots of the children enemy_help1 to enemy_help5. ResetAll fills them and EnemyActive
    /// applies them, so they are all zero until ResetAll has run.
    /// </summary>
    Vector3 enemyPos1;
    Vector3 enemyPos2;
    Vector3 enemyPos3;
    Vector3 enemyPos4;
    Vector3 enemyPos5;

    public GameObject selectLed;
    public UILabel labelDiscription;
    public GameObject DisableButton;


    void Start()
    {
        ResetAll();
    }

    public void ResetAll()
    {
        // Stops every clip on the player, including player_Laser started by DoWeaponB1.
        player.animation.Stop();

        enemyPos1 = new Vector3(-14.58f, 0f, 16.1f);
        enemyPos2 = new Vector3(-13.39f, 0f, 7.59f);
        enemyPos3 = new Vector3(-18.47f, 0f, -0.2f);
        enemyPos4 = new Vector3(-11.09f, 0f, -6.3f);
        enemyPos5 = new Vector3(-15.97f, 0f, -14.8f);
        EnemyActive();
        // EnemyActive switches the group on, so it has to be switched off after that call. This
        // leaves the children placed and active but hidden until a weapon runs.
        enemyGroup.SetActive(false);

        // y -1000 puts the marker far below the weapon slots, which DisplayDescription places at y
        // -220.
        selectLed.transform.localPosition = new Vector3(0, -1000f, 0);
        labelDiscription.text = string.Empty;

        DisableButton.SetActive(false);
    }




    /// <summary>
    /// Every child is found by name. A missing child makes FindChild return null, and the following
    /// access throws. Each child is also reactivated, so any target switched off earlier comes back
    /// for the next run.
    /// </summary>
    void EnemyActive()
    {
        enemyGroup.transform.FindChild("enemy_help1").transform.localPosition = enemyPos1;
        enemyGroup.transform.FindChild("enemy_help2").transform.localPosition = enemyPos2;
        enemyGroup.transform.FindChild("enemy_help3").transform.localPosition = enemyPos3;
        enemyGroup.transform.FindChild("enemy_help4").transform.localPosition = enemyPos4;
        enemyGroup.transform.FindChild("enemy_help5").transform.localPosition = enemyPos5;
        enemyGroup.transform.FindChild("enemy_help1").gameObject.SetActive(true);
        enemyGroup.transform.FindChild("enemy_help2").gameObject.SetActive(true);
        enemyGroup.transform.FindChild("enemy_help3").gameObject.SetActive(true);
        enemyGroup.transform.FindChild("enemy_help4").gameObject.SetActive(true);
        enemyGroup.transform.FindChild("enemy_help5").gameObject.SetActive(true);
        enemyGroup.SetActive(true);
    }

    public void DoWeaponA1()
    {
        DisableButton.SetActive(true);
        DisplayDescription(1);        

        StartCoroutine(WaitSecButton(2f));

        EnemyActive();

        // i runs from 1 to 5, so each named target gets one missile, told its target through a
        // TargetEnemy message.
        for (int i = 1; i < 6; i++)
        {
            GameObject missile = Instantiate(weaponA1, player.transform.position, player.transform.rotation) as GameObject;
            missile.SendMessage("TargetEnemy", enemyGroup.transform.FindChild("enemy_help" + i).gameObject);
        }
    }

    public void DoWeaponA2()
    {
        DisableButton.SetActive(true);
        DisplayDescription(2);

        StartCoroutine(WaitSecButton(3.5f));

        EnemyActive();

        StartCoroutine(RandomMine());
    }

    /// <summary>
    /// Spawns five mines 0.5 units above the player, with a random pause of 0 to 0.2 s between
    /// them.
    /// </summary>
    IEnumerator RandomMine()
    {
        GameObject mine1 = Instantiate(weaponA2, player.transform.position + new Vector3(0, 0.5f, 0), player.transform.rotation) as GameObject;

        yield return new WaitForSeconds(Random.Range(0f, 0.2f));

        GameObject mine2 = Instantiate(weaponA2, player.transform.position + new Vector3(0, 0.5f, 0), player.transform.rotation) as GameObject;
        // The second and later mines turn about world up by +25, -25, +50 and -50 degrees, each
        // with ±3 of jitter, to fan out. The first mine keeps the player's heading.
        mine2.transform.Rotate(Vector3.up, 25f + Random.Range(-3f, 3f), Space.World);

        yield return new WaitForSeconds(Random.Range(0f, 0.2f));

        GameObject mine3 = Instantiate(weaponA2, player.transform.position + new Vector3(0, 0.5f, 0), player.transform.rotation) as GameObject;
        mine3.transform.Rotate(Vector3.up, -25f + Random.Range(-3f, 3f), Space.World);

        yield return new WaitForSeconds(Random.Range(0f, 0.2f));

        GameObject mine4 = Instantiate(weaponA2, player.transform.position + new Vector3(0, 0.5f, 0), player.transform.rotation) as GameObject;
        mine4.transform.Rotate(Vector3.up, 50f + Random.Range(-3f, 3f), Space.World);

        yield return new WaitForSeconds(Random.Range(0f, 0.2f));

        GameObject mine5 = Instantiate(weaponA2, player.transform.position + new Vector3(0, 0.5f, 0), player.transform.rotation) as GameObject;
        mine5.transform.Rotate(Vector3.up, -50f + Random.Range(-3f, 3f), Space.World);

        // These run only after the last spawn, so each mine lives 3.2 s after that point. The
        // first mine can therefore last up to 0.8 s longer, four pauses of at most 0.2 s.
        Destroy(mine1, 3.2f);
        Destroy(mine2, 3.2f);
        Destroy(mine3, 3.2f);
        Destroy(mine4, 3.2f);
        Destroy(mine5, 3.2f);
    }

    public void DoWeaponB1()
    {
        weaponB1.SetActive(true);

        player.animation.Play("player_Laser");

        DisableButton.SetActive(true);
        DisplayDescription(3);

        StartCoroutine(WaitSecButton(3f));

        EnemyActive();

        // The laser stays on for 3 s, the same as the DisableButton delay.
        StartCoroutine(HideLaser(3f));
    }

    IEnumerator HideLaser(float _sec)
    {
        yield return new WaitForSeconds(_sec);
        weaponB1.SetActive(false);
    }

    public void DoWeaponB2()
    {
        DisableButton.SetActive(true);
        DisplayDescription(4);

        StartCoroutine(WaitSecButton(3.5f));

        EnemyActive();

        // Placed 4 units along world -X from the player; nothing here destroys it.
        Instantiate(weaponB2, player.transform.position + new Vector3(-4, 0, 0), player.transform.rotation);
    }

    /// <summary>
    /// Index 1 to 4 picks a slot. The marker goes to x -460, -276, -92 or 90 at y -220, and the
    /// text is Korean when the system language is Korean and English otherwise. Any other index
    /// leaves the marker and the text unchanged.
    /// </summary>
    void DisplayDescription(int i)
    {
        // Compares the name of the SystemLanguage enum value as text.
        if (Application.systemLanguage.ToString() == "Korean")
        {
            switch (i)
            {
                case 1:
                    selectLed.transform.localPosition = new Vector3(-460f, -220f, 0f);
                    labelDiscription.text = "GUIDED MISSILE\n[aaaaaa][유도 미사일]\n자동 추적 시스템\n최대 목표물: 10개";
                    break;
                case 2:
                    selectLed.transform.localPosition = new Vector3(-276f, -220f, 0f);
                    labelDiscription.text = "LANDMINE\n[aaaaaa][지뢰]\n전방에 지뢰 5개를 설치\n폭파 반경: 15m";
                    break;
                case 3:
                    selectLed.transform.localPosition = new Vector3(-92f, -220f, 0f);
                    labelDiscription.text = "LASER\n[aaaaaa][레이저 공격]\n3초간 공격";
                    break;
                case 4:
                    selectLed.transform.localPosition = new Vector3(90f, -220f, 0f);
                    labelDiscription.text = "ELECTRIC SHOCK\n[aaaaaa][전기 충격]\n전방의 모든 적들을 파괴합니다";
                    break;
            }
        }
        else
        {
            switch (i)
            {
                case 1:
                    selectLed.transform.localPosition = new Vector3(-460f, -220f, 0f);
                    labelDiscription.text = "GUIDED MISSILE\n[888888]Auto targeting system\nMaxinum target number: 10";
                    break;
                case 2:
                    selectLed.transform.localPosition = new Vector3(-276f, -220f, 0f);
                    labelDiscription.text = "LANDMINE\n[888888]Set 5 landmines in the front.\nBlast radius: 15m";
                    break;
                case 3:
                    selectLed.transform.localPosition = new Vector3(-92f, -220f, 0f);
                    labelDiscription.text = "LASER\n[888888]Attack for 3 sec";
                    break;
                case 4:
                    selectLed.transform.localPosition = new Vector3(90f, -220f, 0f);
                    labelDiscription.text = "ELECTRIC SHOCK\n[888888]Destroy all enemies in the front";
                    break;
            }

        }
    }

    /// <summary>
    /// Waits _sec seconds of scaled game time, then hides DisableButton.
    /// </summary>
    IEnumerator WaitSecButton(float _sec)
    {
        yield return new WaitForSeconds(_sec);

        DisableButton.SetActive(false);
    }



}
