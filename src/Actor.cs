using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 动态游戏角色，包括人和怪
/// </summary>
[System.Serializable]
public class Actor : ActorBase
{		
	/// <summary>
	/// 技能列表
	/// </summary>
	public Skill[] m_skillList;		 
	/// <summary>
	/// 一些物理属性设定
	/// </summary>
    public ActorPhysicsInfo m_physicsInfo;
	/// <summary>
	/// 一般怪物类出生点
	/// </summary>
	public Transform spawnPoint;
    /// <summary>
    /// 默认朝向
    /// </summary>
	public int m_initDirectionX = -1;
	/// <summary>
	/// 是否无敌
	/// </summary>
	public bool m_invincible = false;
	public bool m_usingAttackHud = true;
	public bool m_canBeRepeled = true;
	public GameObject m_animationObj;
	public GameObject m_renderObj;	 
	public AudioClip[] m_audioClipList;
	public GameObject m_stunEffect;
	public GameObject m_spawnEffect;

	/// <summary>
	/// destroy hud
	/// </summary>	
	protected GamePool m_hudPool;
	/// <summary>
	/// 眩晕hud
	/// </summary>	
	protected GamePool m_bigHudPool;	
	/// <summary>
	/// 做出的伤害情况
	/// </summary>
	protected DamageInfo m_damageInfo;
	/// <summary>
	///死亡之后闪烁时间
	/// </summary>
	public float m_deathFlickeringDeltaTime = 0.15f;
	protected float m_deathFlickeringTimer = 0;
	/// <summary>
	/// 当前正在进行的技能
	/// </summary>
	protected int m_currentSkill;
	/// <summary>
	/// 当前hp
	/// </summary>
	protected int m_hp;
	/// <summary>
	/// 当前的stun点数
	/// </summary>
	protected int m_stun;
	/// <summary>
	/// 角色物理
	/// </summary>
	protected ActorPhysics m_physics;
	protected ActionBase m_actorAction;
	/// <summary>
	/// 动画包装
	/// </summary>
	protected Animation m_animation;	
	/// <summary>
	/// 渲染组件
	/// </summary>
	protected Renderer m_renderer;
	/// <summary>
	/// 出生点obj
	/// </summary>
	protected GameObject m_spawnPoint;
	
	/// <summary>
	/// 上次允许碰撞的技能
	/// </summary>
	protected int m_lastEnabledSkill = -1;
	
	/// <summary>
	/// 是否可移动
	/// </summary>
	protected bool m_attackMoveable = false;
	
	[System.NonSerializedAttribute]
	static protected int ms_damageId = 1;
    /// <summary>
    /// 已经收到的攻击的任务
    /// </summary>
	protected UnityScript.Lang.Array m_appliedDamage;
	/// <summary>
	/// 发出的声音
	/// </summary>
	protected AudioSource[] m_audioSourceList;
	/// <summary>
	/// 身上游戏当前正在作用的buff
	/// </summary>
	protected Dictionary<EBuffType, BuffBase> m_buffList;
	/// <summary>
	/// 初始溜体大小
	/// </summary>
	protected Vector3 m_oriScale;
    /// <summary>
    ///	受打击后，实际产生的血液的位置
    /// </summary>
    /// <value>The m_ B lood position.</value>
    public Vector3 m_BloodPosition;

	/// <summary>
	/// 把对象交回对象池的回调
	/// </summary>
	protected internal class PoolKillCallback : Boo.Lang.ICallable
	{
		GamePool m_pool;
		public PoolKillCallback(GamePool pool)
		{
			m_pool = pool;
		}
		public object Call(object[] args)
		{
			m_pool.KillObject(args[0] as GameObject);
			return null;
		}
	}
	protected class TriggerAttackedCallback : Boo.Lang.ICallable
	{
		Actor m_actor;
		public TriggerAttackedCallback(Actor actor)
		{
			m_actor = actor;
		}
		public object Call(object[] args)
		{
			return m_actor.TriggerAttacked(args[0] as Collision);
		}
	}

	public virtual void  Awake()
	{
		m_physics = GetComponent(typeof(ActorPhysics)) as ActorPhysics;
        m_oriScale  = transform.localScale;
        m_damageInfo = new DamageInfo();
		m_damageInfo.attacker = gameObject;
        m_appliedDamage = new UnityScript.Lang.Array();
		if(m_animationObj != null)
		{
            m_animation = m_animationObj.animation;
		}
		if(m_renderObj != null)
			m_renderer = m_renderObj.gameObject.GetComponent(typeof(Renderer)) as Renderer;
		m_audioSourceList = GetComponents<AudioSource> ();
		m_buffList = new Dictionary<EBuffType, BuffBase>();
	}
	
	/// <summary>
	/// Inits the actor info.
	/// </summary>
	public virtual void InitActorInfo()
	{
		m_hp = GetActorInfo().hp;
		m_stun = GetActorInfo().stun;
	}
	
	/// <summary>
	/// 是否可见
	/// </summary>
	/// <returns>
	/// The visible.
	/// </returns>
	public virtual bool IsVisible()
	{
		if(m_renderer != null)
			return m_renderer.isVisible;
		return true;
	}	
	/// <summary>
	/// fix bug for oprate after this
	/// </summary>
	/// <returns>
	/// The stunable.
	/// </returns>
	public virtual bool IsStunable ()
	{
		bool b = GetActorInfo().stunable;
		if(b)
			b = !IsDead();
		return b;
	}
	
	/// <summary>
	/// Haves the sound.
	/// </summary>
	/// <returns>
	/// The sound.
	/// </returns>
	/// <param name='sourceIndex'>
	/// Source index.
	/// </param>
	/// <param name='clipIndex'>
	/// Clip index.
	/// </param>
	public virtual bool HaveSound (int sourceIndex, int clipIndex)
	{
		// Returns false when either index is out of range, so call this before PlaySound, which
		// does not check.
		if(m_audioSourceList.Length <= sourceIndex || m_audioClipList.Length <= clipIndex)
			return false;
		return true;
	}
	
	/// <summary>
	/// Plaies the sound.
	/// </summary>
	/// <param name='sourceIndex'>
	/// Source index.
	/// </param>
	/// <param name='clipIndex'>
	/// Clip index.
	/// </param>
	public virtual void PlaySound (int sourceIndex, int clipIndex, bool bLoop)
	{
		m_audioSourceList[sourceIndex].clip = m_audioClipList[clipIndex];
		m_audioSourceList[sourceIndex].loop = bLoop;
		AudioManager.Singleton().Play(m_audioSourceList[sourceIndex]);
	}	
	
	/// <summary>
	/// Stops the sound.
	/// </summary>
	/// <param name='sourceIndex'>
	/// Source index.
	/// </param>
	public virtual void StopSound (int sourceIndex)
	{
		m_audioSourceList[sourceIndex].Stop();
	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	public virtual void Start()
	{
		if(m_hudPool == null)
			m_hudPool = GamePoolManager.GetInstance().GetPool(EGamePool.hud);
		if(m_bigHudPool == null)
			m_bigHudPool = GamePoolManager.GetInstance().GetPool(EGamePool.BigHud);
			
		Reset();
	}
	
	/// <summary>
	/// Reset this instance.
	/// </summary>
	public virtual void Reset ()
	{
		if(m_physics != null)
		{
			m_physics.Reset();
			m_physics.SetDirection(new Vector3(1,1,0));
			m_physics.SetDirectionX(m_initDirectionX);
		}
		InitActorInfo();
		DisableAttackBoundingBox();
		DisableAttackEffect();
		if(m_stunEffect)
			m_stunEffect.SetActiveRecursively(false);
	}
	/// <summary>
	/// 检查游戏是否暂停
	/// </summary>
	public virtual void Update()
	{
		// Animation is stopped while the game is paused and started again on the first unpaused
		// frame.
		if(SceneManager.Singleton().IsGamePaused())
		{
			if(m_animation != null)
				m_animation.enabled = false;
		}
		else if(m_animation != null && !m_animation.enabled)
		{
			m_animation.enabled = true;
		}
	}
	/// <summary>
	/// 关闭bounding box
	/// </summary>
	public virtual void DisableAttackBoundingBox ()
	{
        foreach(Skill skill in m_skillList)
        {
			if (skill.effectiveObj != null)
            {
				skill.effectiveObj.SetActiveRecursively(false);	
				(skill.effectiveObj.GetComponent(typeof(ActorAttackTrigger)) as ActorAttackTrigger).m_func = new TriggerAttackedCallback(this);
			}
        }
	}
	
	/// <summary>
	/// 关闭效果
	/// </summary>
	public virtual void DisableAttackEffect ()
	{
        foreach (Skill skill in m_skillList)
        {
			if (skill.effect != null)
                skill.effect.SetActiveRecursively(false);
        }
	}
	
	/// <summary>
	/// Gets the skill.
	/// </summary>
	/// <returns>
	/// The skill.
	/// </returns>
	/// <param name='skillType'>
	/// Skill type.
	/// </param>
	public virtual Skill GetSkill (ESkillType skillType)
	{
		for(int i = 0; i < m_skillList.Length; ++i)
		{
			if(skillType == m_skillList[i].type)
				return m_skillList[i];
		}
		return null;
	}
	
	public virtual Skill[] GetSkillList()
	{
		return m_skillList;
	}
	
	/// <summary>
	/// Gets the next damage identifier.
	/// </summary>
	/// <returns>
	/// The next damage identifier.
	/// </returns>
	public virtual int GetNextDamageId()
	{
		// The counter is static and shared by every actor, so ids are unique across the scene
		// until OnLevelWasLoaded resets it to 1.
		return ms_damageId++;
	}
	
	/// <summary>
	/// Triggers the attacked.
	/// </summary>
	/// <param name='collision'>
	/// If set to <c>true</c> collision.
	/// </param>
	public virtual bool TriggerAttacked(Collision collision)
	{
		return OnTriggerAttacked(collision);
	}
	
	public virtual bool AttackAble(GameObject obj)
	{
		return obj != gameObject;
	}
	
	public virtual bool OnTriggerAttacked(Collision collision)
	{
		//trigger proxy
		GameObject obj = collision.gameObject;
		// Hits on a proxy collider are redirected to the actor it stands for.
		if(obj.GetComponent(typeof(ActorProxy)) != null)
			obj = (obj.GetComponent(typeof(ActorProxy)) as ActorProxy).GetActorObject();
		Actor actor = obj.GetComponent(typeof(Actor)) as Actor;
		if(AttackAble(obj) && actor != null)
            if(actor.ApplyDamage(GetCurrentDamageInfo(obj)))
			{
				// The first contact point is used as the hit position for the hud and the blood.
				Vector3 pos = collision.contacts[0].point;
                m_BloodPosition = pos;
                DisplayHurtHud(pos, actor.IsDead());
				DisplayAttackSound();
                ControllableActor.Singleton().DisplayBlood(m_BloodPosition);   
				return true;
			}
		return false;
	}
	
	/// <summary>
	/// 显示攻击音效
	/// </summary>
	public virtual void DisplayAttackSound ()
	{
		// A negative attackSucceedAudio means the skill has no hit sound. The sound always plays
		// on the first audio source.
		if(m_currentSkill >= 0 && m_skillList[m_currentSkill] != null && m_skillList[m_currentSkill].attackSucceedAudio >= 0 && HaveSound(0, m_skillList[m_currentSkill].attackSucceedAudio))
			PlaySound(0, m_skillList[m_currentSkill].attackSucceedAudio, false);
	}

	/// <summary>
	/// 显示攻击特效
	/// </summary>
	public virtual void DisplayHurtHud (Vector3 pos, bool withBigHud)
	{		
		if(m_usingAttackHud && m_hudPool != null)
		{
			// The big hud is used for killing blows when that pool exists; otherwise it falls back
			// to the normal hud pool.
			GamePool pool = (withBigHud && m_bigHudPool != null)? m_bigHudPool : m_hudPool;
			GameObject hitHud = pool.InitializeObject(pos);	
			ActorBase actorBase = hitHud.GetComponent(typeof(ActorBase)) as ActorBase;
			if(actorBase != null)
				actorBase.SetLifeControllCallback(new PoolKillCallback(pool));
		}
	}
	
	/// <summary>
	/// 获取actor信息
	/// </summary>
	/// <returns>
	/// The actor info.
	/// </returns>
	public virtual ActorInfo GetActorInfo()
	{
		// Subclasses must override this; the base returns null, and most stat getters here
		// dereference it.
		Debug.LogError("No implement in base actor");
		return null;
	}
	
	/// <summary>
	/// Determines whether [is on left side] [the specified obj].
	/// </summary>
	/// <returns>
	/// <c>true</c> if [is on left side] [the specified obj]; otherwise, <c>false</c>.
	/// </returns>
	/// <param name='obj'>
	/// If set to <c>true</c> object.
	/// </param>
	public virtual bool IsOnLeftSide (GameObject obj)
	{
		return m_physics.IsOnLeftSide(obj);
	}
	/// <summary>
	/// 持久的攻击检查
	/// </summary>
	/// <returns>
	/// The damage applied.
	/// </returns>
	/// <param name='id'>
	/// If set to <c>true</c> identifier.
	/// </param>
	public virtual bool IsDamageApplied (int id)
	{
        for (int i = 0; i < m_appliedDamage.length; ++i)
		{
			if(id == (int)m_appliedDamage[i])
				return true;
		}		
		return false;
	}

	/// <summary>
	/// Applies the damage.
	/// </summary>
	/// <param name='damageInfo'>
	/// If set to <c>true</c> damage info.
	/// </param>
	public virtual bool ApplyDamage (DamageInfo damageInfo)
	{
		if(m_invincible)
			return false;
		//之前收到过的攻击	
		if(!damageInfo.alwaysCanAttack)
		{
			if(IsDamageApplied(damageInfo.id))
				return false;
			
			// Only the last five damage ids are kept, so a repeating hitbox is ignored for as long
			// as its id stays among the five most recent.
			if(m_appliedDamage.length < 5)
                m_appliedDamage.Push(damageInfo.id);
			else
			{
				m_appliedDamage.RemoveAt(0);
                m_appliedDamage.Push(damageInfo.id);
			}
		}
		// Defence reduces damage proportionally, and every accepted hit costs at least 1 hp. With
		// hurtValue 100 and defence at half of MAX_DEFENCE the loss is 50; if defence reaches
		// MAX_DEFENCE the loss is still 1. If defence and MAX_DEFENCE are both integers the
		// division truncates, so any defence below the maximum gives no reduction.
		m_hp = (int)(m_hp - Mathf.Max(1, damageInfo.hurtValue * (1f - GetActorInfo().defence / ActorInfo.MAX_DEFENCE)));
		m_stun -= damageInfo.stunValue;
		
		//每个buff自己产生buff
		for(int i = 0; i < damageInfo.buffs.Length; ++i)
		{
			// Only buffs meant for the target are applied here; self-only ones are applied to the
			// attacker in GenerateDamageInfo. An existing buff of the same type is ended before
			// the new one is stored.
			if(!damageInfo.buffs[i].isSelfOnly &&DeleteDuplicateBuff(damageInfo.buffs[i].buffType))
				AddBuff(damageInfo.buffs[i].buffType, BuffManager.Singleton().GenerateBuff(this, damageInfo.buffs[i]));
		}
		
		//做出反映
		if(m_physics != null && damageInfo.attacker != null)
			m_physics.SetDirectionX(IsOnLeftSide(damageInfo.attacker)? -1 : 1);
			
		// Trap damage has no attacker, so it never turns or pushes the actor.
		if(m_canBeRepeled && damageInfo.attacker != null)
		{
			// Knockback is scaled to 60% of the skill impulse, and its x sign follows which side
			// the attacker is on.
			Vector3 impulse = damageInfo.impulse  * 0.6f;
			impulse.x = IsOnLeftSide(damageInfo.attacker)? impulse.x : -impulse.x;
			// m_physics is not null-checked here, unlike the facing step above, so a repellable
			// actor needs an ActorPhysics.
			m_physics.AddImpulse(impulse);
		}
		return true;
	}

	/// <summary>
	/// 删除重复的Buff
	/// </summary>
	public virtual bool DeleteDuplicateBuff(EBuffType buffType)
	{
		if(m_buffList.ContainsKey(buffType))
			m_buffList[buffType].BuffOver();
		return true;
	}

	/// <summary>
	/// 删除buff
	/// </summary>
	public virtual void RemoveBuff(EBuffType buffType)
	{
		m_buffList.Remove(buffType);
	}
	
	/// <summary>
	/// 添加buff
	/// </summary>
	public virtual void AddBuff(EBuffType buffType, BuffBase buff)
	{
		m_buffList[buffType] = buff;
	}

	/// <summary>
	/// 产生伤害信息
	/// </summary>
	public virtual void GenerateDamageInfo ()
	{
		if(m_currentSkill < 0)
			return;
		// The skill bonus and the inherited father rate add together. Attack 40 with rate 0.5 and
		// father rate 0.25 gives (int)(40 * 1.75) = 70.
		m_damageInfo.hurtValue = (int)((float)GetAttack() * (1f + m_skillList[m_currentSkill].GetAttackAdditiveRate() + m_fatherRate));
		m_damageInfo.impulse = m_skillList[m_currentSkill].impulse;
		// Each activation of a skill gets a fresh id, so the same swing can hit a target only once
		// unless alwaysCanAttack is set.
		m_damageInfo.id = GetNextDamageId();
		m_damageInfo.alwaysCanAttack = m_skillList[m_currentSkill].alwaysCanAttack;
		m_damageInfo.stunValue = (int)((float)m_skillList[m_currentSkill].stun * (1f + m_skillList[m_currentSkill].GetAttackAdditiveRate() + m_fatherRate));
		m_damageInfo.buffs = m_skillList[m_currentSkill].GetBuffs();
		
		//自己产生buff
		for(int i = 0; i < m_damageInfo.buffs.Length; ++i)
		{
			if(m_damageInfo.buffs[i].isSelfOnly && DeleteDuplicateBuff(m_damageInfo.buffs[i].buffType))
			AddBuff(m_damageInfo.buffs[i].buffType, BuffManager.Singleton().GenerateBuff(this, m_damageInfo.buffs[i]));
		}
		
	}
	
	/// <summary>
	/// Gets the current damage info.
	/// </summary>
	/// <returns>
	/// The current damage info.
	/// </returns>
	public virtual DamageInfo GetCurrentDamageInfo (GameObject obj)
	{
		return m_damageInfo;
	}
	/// <summary>
	/// Sets the hp.
	/// </summary>
	/// <param name='hp'>
	/// If set to <c>true</c> hp.
	/// </param>
	public virtual void SetHp (int hp)
	{
		m_hp = hp;
	}
	/// <summary>
	/// Gets the hp.
	/// </summary>
	/// <returns>
	/// The hp.
	/// </returns>
	public virtual int GetHp ()
	{
		// Negative hp is clamped to 0 when it is read, while IsDead works on the raw value.
		if(m_hp < 0)
			m_hp = 0;
		return m_hp;
	}
    /// <summary>
    /// 设置最大血量，
    /// </summary>
    /// <param name="hp"></param>
	public virtual void SetMaxHp (int hp)
	{
		GetActorInfo().hp = hp;
	}
	/// <summary>
	/// Gets the max hp.
	/// </summary>
	/// <returns>
	/// The hp.
	/// </returns>
	public virtual int GetMaxHp ()
	{
		return GetActorInfo().hp;
	}
	
	/// <summary>
	/// Sets the attack.
	/// </summary>
	/// <param name='attack'>
	/// If set to <c>true</c> attack.
	/// </param>
	public virtual void SetAttack (int attack)
	{
        GetActorInfo().attack = attack;
	}
	
	/// <summary>
	/// Gets the attack.
	/// </summary>
	/// <returns>
	/// The attack.
	/// </returns>
	public virtual int GetAttack ()
	{
		return GetActorInfo().attack;
	}
	
	/// <summary>
	/// Gets the stamina.
	/// </summary>
	/// <returns>
	/// The stamina.
	/// </returns>
	public virtual int GetStamina ()
	{
		return 0;
	}
	
	/// <summary>
	/// Gets the max stamina.
	/// </summary>
	/// <returns>
	/// The stamina.
	/// </returns>
	public virtual int GetMaxStamina ()
	{
		return GetActorInfo().GetStamina();
	}
	/// <summary>
	/// Gets the camp.
	/// </summary>
	/// <returns>
	/// The camp.
	/// </returns>
	public virtual ECamp GetCamp ()
	{
		return GetActorInfo().camp;
	}
	
	/// <summary>
	///判断是否行将死亡 
	/// </summary>
	/// <returns>
	/// <c>true</c>, if dead was ised, <c>false</c> otherwise.
	/// </returns>
	public virtual bool IsDead ()
	{
		return m_hp <= 0;
	}
	
	/// <summary>
	/// Determines whether is same camp specified camp.
	/// </summary>
	/// <returns>
	/// <c>true</c> if is same camp the specified camp; otherwise, <c>false</c>.
	/// </returns>
	/// <param name='camp'>
	/// If set to <c>true</c> camp.
	/// </param>
	public virtual bool IsSameCamp (ECamp camp)
	{
		return GetCamp() == camp;
	}
	
	/// <summary>
	/// Gets the physics.
	/// </summary>
	/// <returns>
	/// The physics.
	/// </returns>
	public virtual ActorPhysics GetPhysics ()
	{
		return m_physics;
	}
	
	/// <summary>
	/// Gets the animation.
	/// </summary>
	/// <returns>
	/// The animation.
	/// </returns>
	public virtual Animation GetAnimation ()
	{
		return m_animation;
	}
	
	/// <summary>
	/// Sets the scale add tive rate.
	/// </summary>
	/// <param name='scaleRate'>
	/// Scale rate.
	/// </param>
	public virtual void SetScaleAddtiveRate (float scaleRate)
	{
		// The rate is added to every axis of the original scale, so 0 restores the prefab size.
		transform.localScale = m_oriScale + new Vector3(scaleRate,scaleRate,scaleRate);
	}
	
	/// <summary>
	/// Gets the ori scale.
	/// </summary>
	/// <returns>
	/// The ori scale.
	/// </returns>
	public virtual Vector3 GetOriScale()
	{
		return m_oriScale;
	}
	public virtual float GetOriScaleRate()
	{
		return 1;
	}
	/// <summary>
	/// 游戏设计辅助线
	/// </summary>
	public virtual void OnDrawGizmos()
	{
		if(GetPhysics() != null && GetActorInfo() != null)
		{
			Gizmos.color = Color.red;
			Vector3 endPos = GetPhysics().GetPosition();
			if(GetPhysics().GetDirectionX() == 1)
				endPos.x += GetActorInfo().scale.x/2;
			else
				endPos.x -= GetActorInfo().scale.x/2;
			Vector3 startPos = endPos;
			startPos.y-=2.5f;
			endPos.y+=2.5f;
			Gizmos.DrawLine(endPos, startPos);
			
			Gizmos.color = Color.gray;
			endPos = GetPhysics().GetPosition();
			startPos = endPos;
			startPos.y-=0.2f;
			Gizmos.DrawLine(endPos, startPos);
		}
	}
	
	/// <summary>
	/// Forces the death.
	/// </summary>
	public virtual void ForceDeath ()
	{
		SetHp(0);
		DisplayHurtHud(transform.position, true);
	}
	
	/// <summary>
	/// 打开技能碰撞体
	/// </summary>
	/// <param name='flag'>
	/// If set to <c>true</c> flag.
	/// </param>
	public virtual void EnableCurrentSkillBounding (bool flag)
	{
		if(m_currentSkill < 0)
			return;
		if(m_skillList[m_currentSkill].effectiveObj != null)
		{
			m_skillList[m_currentSkill].effectiveObj.SetActiveRecursively(flag);
			// Remembers which hitbox was last opened so EnableLastSkillBounding can close it after
			// m_currentSkill changes.
			m_lastEnabledSkill = flag? m_currentSkill : -1;
		}
	}
	
	/// <summary>
	/// 打开技能效果
	/// </summary>
	/// <param name='flag'>
	/// If set to <c>true</c> flag.
	/// </param>
	public virtual void EnableCurrentSkillEffect (bool flag)
	{
		if(m_currentSkill < 0)
			return;
		if(m_skillList[m_currentSkill].effect != null)
			m_skillList[m_currentSkill].effect.SetActiveRecursively(flag);
	}
	
	/// <summary>
	/// Enables the last skill bounding.
	/// </summary>
	/// <param name='flag'>
	/// If set to <c>true</c> flag.
	/// </param>
	public virtual void EnableLastSkillBounding (bool flag)
	{
		if(m_lastEnabledSkill < 0)
			return;
		if(m_skillList[m_lastEnabledSkill].effectiveObj != null)
		{
			m_skillList[m_lastEnabledSkill].effectiveObj.SetActiveRecursively(flag);
			m_lastEnabledSkill = flag ? m_lastEnabledSkill : -1;
		}
	}
	
	/// <summary>
	/// Enables the attack move.
	/// </summary>
	/// <param name='flag'>
	/// If set to <c>true</c> flag.
	/// </param>
	public virtual void EnableAttackMove (bool flag)
	{
		m_attackMoveable = flag;
	}
	
	/// <summary>
	/// Combo this instance.
	/// </summary>
	public virtual void Combo ()
	{
		Debug.LogError("No Combo() implemented in Actor.");
	}
	
	/// <summary>
	/// Summons the attack.
	/// </summary>
	public virtual Actor[] SummonAttack ()
	{
		if(m_currentSkill >= 0 && m_skillList[m_currentSkill].useSummon)
		{
			Actor[] actors = new Actor[m_skillList[m_currentSkill].summonCount];
            for (int i = 0; i < m_skillList[m_currentSkill].summonCount; i ++)
            {
                Skill currentSkill = m_skillList[m_currentSkill];
                GamePool pool = GamePoolManager.GetInstance().GetPool(currentSkill.summonType);
                Vector3 dir = m_physics.GetDirection();
                dir.x = (currentSkill.summonedActorDirectionSameAsMaster ? dir.x : -dir.x);
                Vector3 pos = m_physics.GetPosition();
                // Offsets are mirrored on the side the summon faces. The random offset is added
                // away from the master, between 0 and summonedActorRandomOffset on each axis.
                pos.x = (dir.x <= 0) ? pos.x - currentSkill.summonedActorInitPositionOffset.x - Random.Range(0, m_skillList[m_currentSkill].summonedActorRandomOffset.x)
                    : pos.x + currentSkill.summonedActorInitPositionOffset.x + Random.Range(0, m_skillList[m_currentSkill].summonedActorRandomOffset.x);
                pos.y += currentSkill.summonedActorInitPositionOffset.y + Random.Range(0, m_skillList[m_currentSkill].summonedActorRandomOffset.y);
                pos.z += currentSkill.summonedActorInitPositionOffset.z + Random.Range(0, m_skillList[m_currentSkill].summonedActorRandomOffset.z);
                Vector3 initImpulse = currentSkill.summonedActorInitImpulse;
                // The initial impulse is flipped to match the summon's facing.
                initImpulse.x = (dir.x <= 0) ? -initImpulse.x : initImpulse.x;

                GameObject obj = pool.InitializeObject(pos);
                Actor actor = obj.GetComponent(typeof(Actor)) as Actor;
                // Summons return to their pool when they destroy themselves.
                actor.SetLifeControllCallback(new PoolKillCallback(pool));
                actor.m_physics.SetDirectionX(dir.x);
                actor.AddImpulse(initImpulse);
                actors[i] = actor;

                // Summons inherit this skill's bonus plus the master's own father rate, so the
                // bonus builds up over generations.
                actors[i].SetFatherRate((currentSkill.GetAttackAdditiveRate() + m_fatherRate));
            }
			return actors;
		}
		return null;
	}
	
	/// <summary>
	/// Sets the direction.
	/// </summary>
	/// <param name='dir'>
	/// If set to <c>true</c> dir.
	/// </param>
	public virtual void SetDirection (Vector3 dir)
	{
		m_physics.SetDirection(dir);
	}
	
	/// <summary>
	/// Adds the impluse.
	/// </summary>
	/// <param name='impluse'>
	/// If set to <c>true</c> impluse.
	/// </param>
	public virtual void AddImpulse (Vector3 impluse)
	{
		m_physics.AddImpulse(impluse);
	}
	
	public virtual void ShakeCamera (float time)
	{
		Camera cam = SceneManager.Singleton().GetMainCamera();
		(cam.GetComponent(typeof(CameraShake)) as CameraShake).Shake(time);
	}
	
	/// <summary>
	/// Traps the damage.
	/// </summary>
	public virtual bool TrapDamage()
	{
		DamageInfo damage = new DamageInfo();
		// Trap damage is fixed at 30 before defence, with no knockback, no stun and no buffs.
		damage.hurtValue = 30;
		damage.impulse = Vector3.zero;
		damage.id = GetNextDamageId();
		damage.stunValue = 0;
		damage.attacker = null;
		damage.buffs = new BuffInfo[0];
		if(ApplyDamage(damage))
		{
			DisplayHurtHud(transform.position, IsDead());
			return true;
		}
		else 
			return false;
	}
	
	public virtual void OnLevelWasLoaded(int level)
	{
		// Damage ids restart at 1 on each level load.
		ms_damageId = 1;
	}
}
