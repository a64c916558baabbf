/*
 * Receives animation events and relays them to the Actor found on m_actorObj in Awake, turning int
 * flags into bools. Fire-ball events go to the ControllableActor singleton instead. If m_actorObj
 * is unset, the actor-bound events do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimationEventTransit : MonoBehaviour
{
	public GameObject m_actorObj;
	private Actor m_actor;
	/// <summary>
	/// -1 means no override, so PlaySound uses audio source 0.
	/// </summary>
	private int m_nextAudioSource = -1;
	
	private GameObject m_targetSword;
	public virtual void Awake()
	{
		if (m_actorObj != null)
			m_actor = m_actorObj.GetComponent(typeof(Actor)) as Actor;
	}
	
	public virtual void effect()
	{
		ControllableActor.Singleton().fireBall();
	}
	
	public virtual void closeEffect()
	{
		ControllableActor.Singleton().closeFireBall();
	}
	
	public virtual void hellFire()
	{
	}
	
	public virtual void EnableCurrentSkillBounding(int flag)
	{
		bool bFlag;
		// Any positive flag means true; 0 or a negative value means false.
		if (flag > 0)
			bFlag = true;
		else
			bFlag = false;
		if (m_actor != null)
			m_actor.EnableCurrentSkillBounding(bFlag);
	}
	
	public virtual void EnableCurrentSkillEffect(int flag)
	{
		bool bFlag;
		if (flag > 0)
			bFlag = true;
		else
			bFlag = false;
		if (m_actor != null)
			m_actor.EnableCurrentSkillEffect(bFlag);
	}
	
	public virtual void PlaySound(int index)
	{
		if (m_actor != null)
		{
			// One-shot override: after PlayNextSoundWithAudioSource(2), PlaySound(5) plays sound 5
			// on source 2 and resets, so the next call uses source 0.
			if (m_nextAudioSource >= 0)
			{
				m_actor.PlaySound(m_nextAudioSource, index, false);
				m_nextAudioSource = -1;				
			}
			else
			{
				m_actor.PlaySound(0, index, false);
			}
		}
	}
	
	public virtual void PlayNextSoundWithAudioSource(int audioSourceIndex)
	{
		m_nextAudioSource = audioSourceIndex;
	}
	
		public virtual void ComboEvent()
	{
			if (m_actor != null)
				m_actor.Combo();
			
	}
	public virtual void SummonAttack()
	{
			if (m_actor != null)
				m_actor.SummonAttack();
	}
	
	public virtual void ShakeCamera(float time)
	{
		if (m_actor != null)
			m_actor.ShakeCamera(time);
	}
	
	public virtual void EnableAttackMove(int flag)
	{
		bool bFlag;
		if (flag > 0)
			bFlag = true;
		else
			bFlag = false;
		
		if (m_actor != null)
			m_actor.EnableAttackMove(bFlag);
	}
}
