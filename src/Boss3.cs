/*
 * Adds a bounded set of summoned minions to the enemy. The summon array is rebuilt at its fixed
 * size on Awake and Reset. Skill choice steers away from summoning while the array is full, and
 * the boss's death forces every tracked summon to die.
 */
using UnityEngine;

[System.Serializable]
public class Boss3 : Enemy
{
    public int m_maxSummonsCount = 6;

	public override void Awake()
	{
		base.Awake();
		m_summons = new ActorBase[m_maxSummonsCount];
		m_summonsCount = 0 ;
		
	}

	public override void Reset()
	{
		base.Reset();
		m_summons = new ActorBase[m_maxSummonsCount];
		m_summonsCount = 0 ;
		
	}

	public override void RandomGenerateCurrentSkill()
	{
		// Once enough hurts have built up and a summon slot is free, the counterattack forces the
		// last skill in the list.
		if(m_useCounterattack)
			if( m_currentHurtCount >= m_maxHurtCount && m_summonsCount < m_maxSummonsCount )
			{
				m_currentSkill = m_skillList.Length - 1;
	            return;
			}

		base.RandomGenerateCurrentSkill();

		// If the weighted pick lands on a summoning skill while the array is full, skill 0 is used
		// instead, or -1 when the list is empty.
		if( m_summonsCount >= m_maxSummonsCount && m_skillList[m_currentSkill].useSummon)
			m_currentSkill = m_skillList.Length <=0 ? -1 : 0;
		
	}

	public override Actor[] SummonAttack()
	{
		Actor[] summons = base.SummonAttack();

		for( int i = 0 ; i < summons.Length;i++)
		{
            // A summon beyond the limit is destroyed at once rather than attached to this boss.
            if (m_summonsCount < m_maxSummonsCount)
                summons[i].SetFather(this);
            else
            {
                summons[i].DestorySelf();
            }
		}

		return null ;
		
	}
	
	
	#region 通用代码
	public override bool ApplyDamage(DamageInfo damageInfo)
	{
		if( !base.ApplyDamage(damageInfo) )
			return false ;

		if( IsDead() )
		{
			for( int i = 0 ; i < m_summonsCount;i++)
			{
				if( m_summons[i] as Actor != null )
					(m_summons[i] as Actor).ForceDeath();
			}
		}

		return true ;
	}
	#endregion
	
}
