/*
 * Launches a tesla shock: each FireWeapon call with a positive weaponF count clones the projectile
 * prefab at this object's position and heading, then sends subtractQuantity with "eShock" to the
 * GameController.
 */
using System;
using UnityEngine;

public class WeaponTeslaShockMain : MonoBehaviour
{
    private GameObject gameManager;

    public GameObject weaponTeslaShock;

    private GameObject _cloneWeapon;

    private void Start()
    {
        this.gameManager = GameObject.FindGameObjectWithTag("GameController");
    }

    public void FireWeapon()
    {
        if (ProjectDataControl.weaponF > 0)
        {
            this._cloneWeapon = (UnityEngine.Object.Instantiate(this.weaponTeslaShock, base.transform.position, base.transform.rotation) as GameObject);
            this.gameManager.SendMessage("subtractQuantity", "eShock");
        }
    }
}
