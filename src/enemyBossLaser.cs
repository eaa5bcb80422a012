/*
 * Runs one boss laser shot. Start aims the parent toward the player on the horizontal plane and
 * hides the Laser child; after 1.5 s, ActiveLaser shows the beam and spawns a smoke effect on the
 * ground. Each frame the smoke moves forward along that heading and this object turns to point at
 * it, sweeping the beam. Touching the player deals damage, spawns an explosion at the smoke and
 * removes this object.
 */
using UnityEngine;

public class enemyBossLaser : MonoBehaviour
{
    private GameObject gameManager;

    private GameObject target;

    private bool fire;

    private GameObject laserMain;

    public int damagePower = 30;

    public float speed = 30f;

    public GameObject effectSmoke;

    public GameObject explosion;

    private GameObject _effect;

    private void Start()
    {
        this.target = GameObject.FindGameObjectWithTag("Player");
        this.laserMain = base.gameObject.transform.parent.gameObject;
        // Zeroing the y difference keeps the aim level, so LookRotation yields pure yaw.
        Vector3 toPlayer = new Vector3(this.target.transform.position.x - base.transform.position.x, 0f, this.target.transform.position.z - base.transform.position.z);
        this.laserMain.transform.rotation = Quaternion.LookRotation(toPlayer);
        base.gameObject.transform.FindChild("Laser").gameObject.SetActive(false);
        // Int Range excludes its max, so this adds -3 to 3 (30 becomes 27–33); the hit adds 0 to 4
        // more, giving 27–37 in total.
        this.damagePower += Random.Range(-3, 4);
        Invoke("ActiveLaser", 1.5f);
    }

    private void Update()
    {
        if (this.fire)
        {
            // Relies on ActiveLaser having created _effect, since fire is only set there.
            this._effect.transform.Translate(Vector3.forward * this.speed * Time.deltaTime);
            Vector3 toSmoke = this._effect.transform.position - base.gameObject.transform.position;
            base.gameObject.transform.rotation = Quaternion.LookRotation(toSmoke);
        }
    }

    private void ActiveLaser()
    {
        this.fire = true;
        base.gameObject.transform.FindChild("Laser").gameObject.SetActive(true);
        this._effect = (Object.Instantiate(this.effectSmoke, new Vector3(this.laserMain.transform.position.x, 0f, this.laserMain.transform.position.z), this.laserMain.transform.rotation) as GameObject);
    }

    private void OnTriggerEnter(Collider Coll)
    {
        if (Coll.CompareTag("Player"))
        {
            Coll.gameObject.SendMessage("PlayerApplyDamage", this.damagePower + Random.Range(0, 5));
            // Only the laser object is destroyed; the smoke effect stays, with its audio disabled.
            this._effect.GetComponent<AudioSource>().enabled = false;
            UnityEngine.Object.Instantiate(this.explosion, this._effect.transform.position + new Vector3(0f, 1.2f, 0f), this._effect.transform.rotation);
            UnityEngine.Object.Destroy(base.gameObject);
        }
    }
}
