/*
 * Moves a fired shock projectile and damages enemies it touches. Start gives its rigidbody one
 * push along its forward axis and schedules its destruction after destroyTime. Each enemy trigger
 * spawns the electricShock effect 0.5 units above the enemy and applies damagePower after a
 * per-hit delay.
 */
using System;
using System.Collections;
using UnityEngine;

public class WeaponTeslaShock : MonoBehaviour
{
    private int countColl;

    public GameObject electricShock;

    public int damagePower = 100;

    public float speed = 100f;

    public float destroyTime = 4f;

    public float destoryDelay = 0.5f;

    private void Start()
    {
        // AddForce in its default force mode acts over one physics step, so speed sets a launch
        // push rather than a held velocity.
        base.rigidbody.AddForce(base.transform.forward * this.speed);
        UnityEngine.Object.Destroy(base.gameObject, this.destroyTime);
    }

    private IEnumerator DestoryTime()
    {
        yield return new WaitForSeconds(this.destroyTime);
        if (this.countColl > 0)
        {
            yield return new WaitForSeconds(0.6f);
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
            this.countColl++;
            UnityEngine.Object.Instantiate(this.electricShock, Coll.transform.position + new Vector3(0f, 0.5f, 0f), Coll.transform.rotation);
            base.StartCoroutine(this.DestoryDelay(Coll.gameObject));
        }
    }

    private IEnumerator DestoryDelay(GameObject _CollObject)
    {
        // With the default destoryDelay of 0.5, the wait ranges from 0.2 to 1.1 s.
        yield return new WaitForSeconds(this.destoryDelay + UnityEngine.Random.Range(-0.3f, 0.6f));
        if (_CollObject)
        {
            // Sent without DontRequireReceiver, so the enemy needs an ApplyDamage receiver or
            // Unity logs an error.
            _CollObject.SendMessage("ApplyDamage", this.damagePower);
            this.countColl--;
        }
        yield break;
    }
}
