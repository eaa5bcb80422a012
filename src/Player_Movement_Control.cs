/*
 * Serializable movement settings: left joystick, move and rotation speeds, two lamp objects, and
 * avoid speed and distance.
 */
using System;
using UnityEngine;

[Serializable]
public class Player_Movement_Control
{
    public UIJoystick joystickL;

    public float _speed = 5f;

    public float _rotationSpeed = 30f;

    public GameObject lampL;

    public GameObject lampR;

    public float avoidSpeed = 10f;

    public float avoidDistance = 3f;
}
