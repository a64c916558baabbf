using UnityEngine;
/// <summary>
/// controableActor info. 
/// </summary>
[System.Serializable]
public class ControllableActorInfo : ActorInfo {	
	public int stamina;
	public int money;
	public int healthPot;
	public int[] hpList;
	public int[] attackList;
	public int[] defenceList;
	public int[] stunList;
	public int[] staminaList;
    /// <summary>
    /// 当前血量等级
    /// </summary>
	int m_currentHpLevel = 0;
    /// <summary>
    /// 当前攻击等级
    /// </summary>
	int m_currentAttackLevel = 0;
	int m_currentDefenceLevel = 0;
	int m_currentStunLevel = 0;
	int m_currentStaminaLevel = 0;
	
	public ControllableActorInfo()
	{
		// Default used until SetStaminaLevel replaces it from staminaList.
		stamina = 100;	
	}
	/// <summary>
	/// mp
	/// </summary>
	/// <returns>
	/// The stamina.
	/// </returns>
	public override int GetStamina()
	{
		return stamina;
	}
	
	public virtual void SetHpLevel(int level)
	{
		m_currentHpLevel = level;
		// Sets the base hp in the info only; an actor's current hp picks it up the next time
		// InitActorInfo runs.
		hp = OnSetLevel(level, hpList);
	}
	public virtual void SetAttackLevel(int level)
	{
		m_currentAttackLevel = level;
		attack = OnSetLevel(level, attackList);
	}
	public virtual void SetDefenceLevel(int level)
	{
		m_currentDefenceLevel = level;
		defence = OnSetLevel(level, defenceList);
	}
	public virtual void SetStunLevel(int level)
	{
		m_currentStunLevel = level;
		stun = OnSetLevel(level, stunList);
	}
	public virtual void SetStaminaLevel(int level)
	{
		m_currentStaminaLevel = level;
		stamina = OnSetLevel(level, staminaList);
	}	
	/// <summary>
	/// Ons the set hp level.
	/// </summary>
	/// <returns>
	/// The set hp level.
	/// </returns>
	/// <param name='level'>
	/// Level.
	/// </param>
	public virtual int OnSetLevel(int level, int[] propertyList)
	{
		// level indexes the table directly, so it must be within 0..propertyList.Length-1 and the
		// table must be assigned; otherwise this throws.
		return propertyList[level];
	}
}
