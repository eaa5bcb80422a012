/*
 * Drives one thrown mine. Each frame until it reaches ground height, it flies forward in an arc
 * while its model spins. It then snaps to y = 0, spawns a landing effect and from then on keeps
 * its glow pivot facing the camera. Enemy triggers drive a two-state explosion: the first contact
 * damages that enemy, widens the trigger sphere and schedules removal in 0.3 s. A contact after
 * that damages that enemy too and destroys the mine immediately.
 */
using System;
using UnityEngine;

public class WeaponLandmine : MonoBehaviour
{
    private Transform thisTransform;

    private Transform camaraTransform;

    private Transform mineObject;

    private GameObject shadow;

    private GameObject pivotGlow;

    public GameObject effectLanding;

    public GameObject explosion;

    private bool setLand;

    public int damagePower = 100;

    public float explosionRange = 10f;

    private string currentStatus = "SET_MINE";

    private float speedZ = 50f;

    private float speedY = 12f;

    private float upTime = 0.3f;

    private void Start()
    {
        this.thisTransform = base.gameObject.transform;
        this.camaraTransform = Camera.main.transform;
        this.mineObject = this.thisTransform.FindChild("sWeaponA_landmine").transform;
        this.shadow = this.thisTransform.FindChild("shadow").gameObject;
        this.pivotGlow = this.thisTransform.FindChild("pivot").gameObject;
        // Jitters the forward speed to 45–55, so mines thrown together travel different distances.
        this.speedZ += UnityEngine.Random.Range(-5f, 5f);
    }

    private void Update()
    {
        if (!this.setLand)
        {
            if (this.thisTransform.position.y >= 0f)
            {
                this.mineObject.Rotate(Vector3.right * Time.deltaTime * 1000f);
                // Forward speed loses 33 units per second of flight, e.g. 50 drops to about 40
                // after 0.3 s.
                this.thisTransform.Translate(Vector3.forward * (this.speedZ -= 33f * Time.deltaTime) * Time.deltaTime);
                // For the first 0.3 s the mine rises while its vertical speed decays from 12 by 17
                // per second, gaining roughly 2.8 units and leaving about 6.9 at the switch.
                // Afterwards it falls, starting from that leftover speed and gaining 18 per
                // second.
                if ((this.upTime -= Time.deltaTime) < 0f)
                {
                    this.thisTransform.Translate(Vector3.down * (this.speedY += 18f * Time.deltaTime) * Time.deltaTime);
                }
                else
                {
                    this.thisTransform.Translate(Vector3.up * (this.speedY -= 17f * Time.deltaTime) * Time.deltaTime);
                }
            }
            else
            {
                // The first frame below y = 0 lands the mine. The y snap removes any overshoot
                // below ground, and setLand keeps this branch from running again, so the landing
                // effect spawns only once.
                UnityEngine.Object.Instantiate(this.effectLanding, this.thisTransform.position, this.thisTransform.rotation);
                this.mineObject.rotation = Quaternion.Euler(-90f, 0f, 0f);
                this.thisTransform.position = new Vector3(this.thisTransform.position.x, 0f, this.thisTransform.position.z);
                this.setLand = true;
            }
            // The shadow stays just above the ground under the mine and fades with height: alpha =
            // 0.8 - 0.2 * y, so 0.8 on the ground, 0.4 at y = 2 and 0 at y = 4.
            this.shadow.transform.position = new Vector3(this.thisTransform.position.x, 0.01f, this.thisTransform.position.z);
            this.shadow.renderer.material.color = new Color(0f, 0f, 0f, 0.8f - this.thisTransform.position.y * 0.2f);
        }
        else
        {
            // After landing, the glow pivot follows the mine model and turns toward the main
            // camera each frame.
            this.pivotGlow.transform.position = this.mineObject.transform.position;
            Vector3 toCamera = this.camaraTransform.transform.position - this.pivotGlow.transform.position;
            this.pivotGlow.transform.rotation = Quaternion.LookRotation(toCamera);
        }
    }

    private void OnTriggerEnter(Collider Coll)
    {
        if (Coll.CompareTag("Enemy"))
        {
            UnityEngine.Object.Instantiate(this.explosion, base.transform.position, base.transform.rotation);
            if (this.currentStatus == "SET_MINE")
            {
                // Growing the trigger sphere to explosionRange lets nearby enemies register new
                // trigger entries during the 0.3 s before destruction.
                base.gameObject.GetComponent<SphereCollider>().radius = this.explosionRange;
                Coll.gameObject.SendMessage("ApplyDamage", this.damagePower, SendMessageOptions.DontRequireReceiver);
                this.currentStatus = "EXPLOSION_MINE";
                UnityEngine.Object.Destroy(base.gameObject, 0.3f);
            }
            else if (this.currentStatus == "EXPLOSION_MINE")
            {
                Coll.gameObject.SendMessage("ApplyDamage", this.damagePower, SendMessageOptions.DontRequireReceiver);
                UnityEngine.Object.Destroy(base.gameObject);
            }
        }
    }
}
