/*
 * Maps an EAnimationType to a clip name by using the enum's integer value as an index into a fixed
 * name table. It also remembers the last name looked up, for GetLast.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimationType : MonoBehaviour
{
	/// <summary>
	/// Holds the name from the most recent Get call, which GetLast returns.
	/// </summary>
	[NonSerialized]
	public static string lastName;
	/// <summary>
	/// Order is the contract: the name at position (int)type is returned, so inserting a name
	/// shifts every later type.
	/// </summary>
	[NonSerialized]
	static UnityScript.Lang.Array ms_array = new UnityScript.Lang.Array(new object[]{"Invalid", "Idle", "Walk", "Run", "Jump", "HeavyJump", "Hurt", "Fall", 
		"FallDown", "Attack1", "Attack2", "Attack3", "HeavyAttack", "ShoulderAttack", "JumpAttack",
			"BattleCry", "Rage", "BladeRush", "WhrilWind", "EarthQuake", "Climb", "Push", "GetUp", 
			"JumpBegin", "JumpLand", "Death", "Stun" , "Attack1_Back", "Spawn", "Attack2_Back",
			"WhrilWind_Begin", "WhrilWind_Back"});
	public static string Get(EAnimationType type)
	{
		lastName = ms_array[(int)type].ToString();
		return ms_array[(int)type] as string;
	}
	
	public static string GetLast()
	{
		return lastName;
	}
}
