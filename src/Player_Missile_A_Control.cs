/*
 * Serializable group of the missile prefab and its left and right launch transforms.
 */
using System;
using UnityEngine;

[Serializable]
public class Player_Missile_A_Control
{
    public GameObject missileA;

    public Transform missileStartPosL;

    public Transform missileStartPosR;
}
