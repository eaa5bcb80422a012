/*
 * Fires one landmine volley. When the weaponE count is positive, it wakes its own object and
 * throws five copies of the mine prefab from one of two spawn points in a fan of headings. It
 * deactivates itself after 3 s. The first mine spawns at once and a coroutine staggers the other
 * four. A deactivated object stops its coroutines, so the 3 s ActiveOff wait must outlast the
 * longest spawn sequence. The GameController object is found once at Start and receives a
 * subtractQuantity message on each use.
 */
using System.Collections;
using UnityEngine;

public class WeaponLandmineMain : MonoBehaviour
{
    private GameObject gameManager;

    public GameObject landminePrefab;

    private GameObject mine1;

    private GameObject mine2;

    private GameObject mine3;

    private GameObject mine4;

    private GameObject mine5;

    private bool fire;

    public Transform createPoint;

    public Transform createPoint2;

    /// <summary>
    /// Caches the GameController object and hides the launcher until SetLandmine wakes it.
    /// </summary>
    private void Start()
    {
        this.gameManager = GameObject.FindGameObjectWithTag("GameController");
        base.gameObject.SetActive(false);
    }

    public void SetLandmine()
    {
        // Only checks that weaponE is above zero; the count itself is not changed here, only
        // reported through the subtractQuantity message below.
        if (ProjectDataControl.weaponE > 0)
        {
            // Activation has to come before StartCoroutine, which cannot start coroutines on an
            // inactive object.
            base.gameObject.SetActive(true);
            // Random.Range with int bounds excludes the upper bound, so this picks 0 or 1 with
            // equal chance: 1 uses createPoint, 0 uses createPoint2.
            if (Random.Range(0, 2) == 1)
            {
                this.mine1 = (UnityEngine.Object.Instantiate(this.landminePrefab, this.createPoint.position, this.createPoint.rotation) as GameObject);
                // The first mine keeps the spawn point's heading with a yaw jitter of up to 3
                // degrees either way; the coroutine adds the other four.
                this.mine1.transform.Rotate(Vector3.up, Random.Range(-3f, 3f), Space.Self);
                base.StartCoroutine(this.LandomCreateL());
            }
            else
            {
                this.mine1 = (UnityEngine.Object.Instantiate(this.landminePrefab, this.createPoint2.position, this.createPoint2.rotation) as GameObject);
                this.mine1.transform.Rotate(Vector3.up, Random.Range(-3f, 3f), Space.Self);
                base.StartCoroutine(this.LandomCreateR());
            }
            this.gameManager.SendMessage("subtractQuantity", "landmine");
            this.fire = true;
            // Deactivation after 3 s also stops any spawn coroutine still running, so this wait
            // must exceed the at most 1.2 s the four staggered spawns take.
            base.StartCoroutine(this.ActiveOff());
        }
    }

    /// <summary>
    /// Spawns mines two to five from createPoint with random 0 to 0.3 s gaps, turned 25, -25, 50
    /// and -50 degrees from the point's heading, each jittered by up to 3. With the first mine, the
    /// volley fans across roughly 100 degrees.
    /// </summary>
    private IEnumerator LandomCreateL()
    {
        yield return new WaitForSeconds(Random.Range(0f, 0.3f));
        this.mine2 = (UnityEngine.Object.Instantiate(this.landminePrefab, this.createPoint.position, this.createPoint.rotation) as GameObject);
        this.mine2.transform.Rotate(Vector3.up, 25f + Random.Range(-3f, 3f), Space.Self);
        yield return new WaitForSeconds(Random.Range(0f, 0.3f));
        this.mine3 = (UnityEngine.Object.Instantiate(this.landminePrefab, this.createPoint.position, this.createPoint.rotation) as GameObject);
        this.mine3.transform.Rotate(Vector3.up, -25f + Random.Range(-3f, 3f), Space.Self);
        yield return new WaitForSeconds(Random.Range(0f, 0.3f));
        this.mine4 = (UnityEngine.Object.Instantiate(this.landminePrefab, this.createPoint.position, this.createPoint.rotation) as GameObject);
        this.mine4.transform.Rotate(Vector3.up, 50f + Random.Range(-3f, 3f), Space.Self);
        yield return new WaitForSeconds(Random.Range(0f, 0.3f));
        this.mine5 = (UnityEngine.Object.Instantiate(this.landminePrefab, this.createPoint.position, this.createPoint.rotation) as GameObject);
        this.mine5.transform.Rotate(Vector3.up, -50f + Random.Range(-3f, 3f), Space.Self);
        yield break;
    }

    /// <summary>
    /// Same sequence as LandomCreateL but from createPoint2; a change to one fan pattern needs the
    /// same change here.
    /// </summary>
    private IEnumerator LandomCreateR()
    {
        yield return new WaitForSeconds(Random.Range(0f, 0.3f));
        this.mine2 = (UnityEngine.Object.Instantiate(this.landminePrefab, this.createPoint2.position, this.createPoint2.rotation) as GameObject);
        this.mine2.transform.Rotate(Vector3.up, 25f + Random.Range(-3f, 3f), Space.Self);
        yield return new WaitForSeconds(Random.Range(0f, 0.3f));
        this.mine3 = (UnityEngine.Object.Instantiate(this.landminePrefab, this.createPoint2.position, this.createPoint2.rotation) as GameObject);
        this.mine3.transform.Rotate(Vector3.up, -25f + Random.Range(-3f, 3f), Space.Self);
        yield return new WaitForSeconds(Random.Range(0f, 0.3f));
        this.mine4 = (UnityEngine.Object.Instantiate(this.landminePrefab, this.createPoint2.position, this.createPoint2.rotation) as GameObject);
        this.mine4.transform.Rotate(Vector3.up, 50f + Random.Range(-3f, 3f), Space.Self);
        yield return new WaitForSeconds(Random.Range(0f, 0.3f));
        this.mine5 = (UnityEngine.Object.Instantiate(this.landminePrefab, this.createPoint2.position, this.createPoint2.rotation) as GameObject);
        this.mine5.transform.Rotate(Vector3.up, -50f + Random.Range(-3f, 3f), Space.Self);
        yield break;
    }

    /// <summary>
    /// Deactivates only the launcher; the mines are separate instantiated objects and keep flying
    /// after it turns off.
    /// </summary>
    private IEnumerator ActiveOff()
    {
        yield return new WaitForSeconds(3f);
        base.gameObject.SetActive(false);
        yield break;
    }
}
