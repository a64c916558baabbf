/*
 * Serializable set of combat stats for one actor, with default values; GetStamina returns zero
 * unless a subclass overrides it.
 */
using System;
using UnityEngine;

[Serializable]
public class ActorInfo 
{
	static public float MAX_DEFENCE = 600;
	
	public int hp = 100;
	public int attack = 50;
	public int defence = 20;
	public ECamp camp = ECamp.Orc;
	public int stun = 50;
	public Vector2 scale = new Vector2(1,2);
	public bool stunable = true;
	
	public virtual int GetStamina()
	{
		return 0;
	}
}
