/*
 * Data for one hit: attacker, hurt and stun amounts, impulse, and buffs to apply.
 */
using UnityEngine;
using System;
using Boo.Lang;

[System.Serializable]
public class DamageInfo {

    public int id;
    public GameObject attacker;
    public bool alwaysCanAttack;

    public int hurtValue = 3;
    public int stunValue;

    public Vector3 impulse = new Vector3(0, 0, 0);

    public BuffInfo[] buffs;
}
