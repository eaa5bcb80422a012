/*
 * Serializable settings group for the player's machine guns: four gun objects, the right joystick,
 * the bullet prefab with left and right start points, and tuning numbers.
 */
using System;
using UnityEngine;

[Serializable]
public class Player_MachingGun_Control
{
    public GameObject machinGunLx;

    public GameObject machinGunLy;

    public GameObject machinGunRx;

    public GameObject machinGunRy;

    public UIJoystick joystickR;

    public GameObject aBullet;

    public GameObject bulletStartPosL;

    public GameObject bulletStartPosR;

    public float machineGunSpeed = 30f;

    public float limitUD = 13f;

    public float limitLR = 20f;

    public float accelationValue = 2f;
}
