/*
 * Fires a laser by showing its own object: FireLaser wakes it when weaponD is positive and
 * schedules its shutdown after destroyTime. Each enemy entering the trigger takes damage after its
 * own random delay. countColl counts those pending hits so the shutdown can wait for them.
 */
using System;
using System.Collections;
using UnityEngine;

public class WeaponLaser : MonoBehaviour
{
    private GameObject gameManager;

    private int countColl;

    public int damagePower = 100;

    public float destroyTime = 3f;

    private void Start()
    {
        this.gameManager = GameObject.FindGameObjectWithTag("GameController");
        base.gameObject.SetActive(false);
    }

    /// <summary>
    /// Activation comes first because StartCoroutine, here in its string form, cannot start on an
    /// inactive object.
    /// </summary>
    public void FireLaser()
    {
        if (ProjectDataControl.weaponD > 0)
        {
            base.gameObject.SetActive(true);
            this.gameManager.SendMessage("subtractQuantity", "laser");
            base.StartCoroutine("DestoryTime");
        }
    }

    private IEnumerator DestoryTime()
    {
        yield return new WaitForSeconds(this.destroyTime);
        // While hits are still waiting, gives their delays an extra 0.7 s, which covers the
        // longest 0.7 s wait started just before.
        if (this.countColl > 0)
        {
            yield return new WaitForSeconds(0.7f);
            base.gameObject.SetActive(false);
        }
        else
        {
            base.gameObject.SetActive(false);
        }
        yield break;
    }

    private void OnTriggerEnter(Collider Coll)
    {
        if (Coll.CompareTag("Enemy"))
        {
            // Incremented before the delay starts and decremented when it ends, so a nonzero count
            // means at least one hit is still waiting.
            this.countColl++;
            base.StartCoroutine(this.DestoryDelay(Coll.gameObject));
        }
    }

    private IEnumerator DestoryDelay(GameObject _CollObject)
    {
        // The random 0.1–0.7 s delay staggers damage for enemies hit together. The truth check
        // skips enemies destroyed in the meantime, since a destroyed Unity object compares as
        // false.
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.7f));
        if (_CollObject)
        {
            _CollObject.SendMessage("ApplyDamage", this.damagePower, SendMessageOptions.DontRequireReceiver);
        }
        this.countColl--;
        yield break;
    }
}
