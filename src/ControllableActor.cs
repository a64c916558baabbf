/*
 * Player-controlled actor built on AiActor: Start registers a state machine of movement, combat,
 * climbing, falling and recovery states, and each state's Enter/Update/Exit callbacks drive the
 * animation and physics components. Input arrives through ApplyInput, which queues commands in
 * m_inputPool while the actor is busy so that Combo can replay them, and through ApplyUiInput.
 * Both choose an index into m_skillList and switch to Attack or MoveToTarget. Update runs stamina
 * regeneration and the hit-combo countdown, LateUpdate checks for unsupported falls, and
 * FixedUpdate pins the Z coordinate. Trigger callbacks set ladder, push and platform flags that
 * the state updates read, and Save/Load copy progress to and from GameData.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Public fields are tuned per prefab in the inspector; the private fields further down hold
/// runtime state that changes every frame.
/// </summary>
[Serializable]
public class ControllableActor : AiActor
{
	/// <summary>
	/// Written into GameData.m_actorName by Save; Load does not read it back.
	/// </summary>
	public string m_name = "Kato";
	/// <summary>
	/// Backs GetActorInfo; Reset refills hp, stamina and stun from it, and it also holds money and
	/// the health-pot count.
	/// </summary>
	public ControllableActorInfo m_actorInfo;
	/// <summary>
	/// ResetProperties indexes entries 0 to 12 directly, so this array needs at least 13 entries;
	/// Load reads one saved level per entry.
	/// </summary>
	public ControllableActorPropertyData[] m_propertyData; 
	
 	/// <summary>
 	/// Static, so every instance shares it; firsteTime clears it and ReturnFirsteTime reads it.
 	/// </summary>
 	[NonSerialized]
    public static bool m_firsteTimeForGame = true;
    /// <summary>
    /// Z position that FixedUpdate holds the actor at while climbing; Climb_Enter copies it into
    /// m_fixedZAxisValue.
    /// </summary>
    public float m_climbOffsetZ = -2.3f;
    /// <summary>
    /// Vertical speed during climbing; climbing down uses the negated value.
    /// </summary>
    public float m_climpSpeed = 3;
    /// <summary>
    /// Seconds the actor may be unsupported outside the exempt states before UpdateFall forces the
    /// Fall state.
    /// </summary>
    public float m_checkFallingDeltaTime = 0.15f;
    /// <summary>
    /// Each time this interval elapses, UpdateStamina adds m_staminaRecoverPoint. With the defaults
    /// 0.45 s and 5 points, refilling 100 missing points takes 20 ticks, about 9 seconds.
    /// </summary>
    public float m_staminaRecoverDeltaTime = 0.45f;
    public float m_staminaRecoverPoint = 5;
    public LayerMask m_enemyLayer;
    public int m_activeSkillMax = 3;
    public float m_layDownTime = 0.5f;
    /// <summary>
    /// x is the half-width of the screen-tap zone around the ladder's x, and y is how far above the
    /// actor's feet the climb-up zone begins.
    /// </summary>
    public Vector2 m_climbTriggerOffset = new Vector2(1,0.5f);
    /// <summary>
    /// Awake rebuilds this list with exactly two slots; SetActiveSkill only replaces existing slots
    /// and never grows the list.
    /// </summary>
    public List<ESkillType> m_activeSkill;
    /// <summary>
    /// Seconds the hit combo stays alive after each landed hit before UpdateHitsCombo resets it.
    /// </summary>
    public float m_hitsComboTime = 3;
    public float m_attackComboTime = 0.5f;


    /// <summary>
    /// Awake places these in active slots 0 and 1; ResetProperties overwrites the same two slots
    /// with the recover skills.
    /// </summary>
    public ESkillType m_initEnabledSkill1;
    public ESkillType m_initEnabledSkill2;
    public ESkillType m_RecoverSkill1;
    public ESkillType m_RecoverSkill2;
    /// <summary>
    /// Set to the first instance that runs Awake and returned by Singleton.
    /// </summary>
    [NonSerialized]
    static ControllableActor m_instance;
    /// <summary>
    /// The last input accepted while in a free state; Jump_Enter reads its touch count, start
    /// points and command.
    /// </summary>
    InputInfo m_currentInputInfo;
    /// <summary>
    /// World position of the last ladder trigger entered; used for climbing alignment and for the
    /// tap zones.
    /// </summary>
    Vector3 m_ladderTriggerPosition;
    float m_layDownTimer;
    /// <summary>
    /// Z value FixedUpdate writes every physics step: m_climbOffsetZ while climbing, 0 otherwise.
    /// </summary>
    float m_fixedZAxisValue;
    float m_checkFallingTimer;
    float m_multiAttakTimer = 0;
    float m_attackTimer = 0;
    /// <summary>
    /// Kept as a float so fractional recovery works; GetStamina truncates it to an int.
    /// </summary>
    float m_stamina;
    float m_staminaRecoverTimer;
    /// <summary>
    /// Set by FindTarget; when it is non-null, an attack goes through MoveToTarget first.
    /// </summary>
    Actor m_target;
    bool m_canPushBox;
    bool m_enterLadderDownTrigger;
    bool m_enterLadderUpTrigger;
    /// <summary>
    /// Buffer of inputs received while attacking or in the air; ApplyInput keeps at most two
    /// entries.
    /// </summary>
    List<InputInfo> m_inputPool;
    /// <summary>
    /// m_climbDirection stores the facing at Climb_Enter so Climb_Exit can undo the same 180-degree
    /// turn.
    /// </summary>
    int m_playerId, m_climbDirection;
    int m_hitsCombo = 0;
    float m_hitsComboTimer = 0f;
    /// <summary>
    /// While true, UpdateFall does not count the actor as unsupported.
    /// </summary>
    bool m_onMovingPlatform;
    /// <summary>
    /// Makes the timed attack phase start its end animation only once.
    /// </summary>
    bool m_playedAttackEndAnimation;
	/// <summary>
	/// Both are looked up by name in Start and are null when the scene lacks them.
	/// </summary>
	GameObject m_targetBoss;
	GameObject m_targetControl;

	public GameObject m_xuewu_1;
	public GameObject m_fireBall;
	public GameObject m_wind;
	public GameObject m_jian;
	public GameObject m_HellFire;
	public CharacterController controller;
	
	/// <summary>
	/// Number of Update frames the fireball has been active; at 30 the fireball is closed and the
	/// count restarts.
	/// </summary>
	public int timeControl = 0;
	public GameObject m_SmallBlood;
	public bool m_controrActor = false;
	/// <summary>
	/// Bone name to local rotation, captured in Start. SetBindPose uses it to undo leftover
	/// animation poses.
	/// </summary>
	public Dictionary<string, Quaternion> m_defaultBoneStuff;
    /// <summary>
    /// BlockOnYAxis state: the baseline height, the tolerance around it, and how long the height
    /// may stay within that tolerance before counting as blocked.
    /// </summary>
    float m_prePosY;
    float m_blockDeviation = 0.05f;
    float m_blockMaxTime = 0.1f;
    float m_blockTimer;
    /// <summary>
    /// Scales the push speed given to rigidbodies in OnControllerColliderHit; m_pushLayers filters
    /// which layers can be pushed.
    /// </summary>
    public float m_pushPower = 0.5f;
    public LayerMask m_pushLayers = -1;
	//---------------------------------------------------------------------------------------
	// Property.
	//---------------------------------------------------------------------------------------
	public override void Awake()
	{
		// Stamina starts from the actor info, and the lists are created here, so Start, Update and
		// input handling all depend on Awake having run first.
		base.Awake();
		m_hitsCombo  = 0;
		m_stamina = GetActorInfo().GetStamina();
		m_staminaRecoverTimer = 0;
	    m_activeSkill = new List<ESkillType>();
        m_inputPool = new List<InputInfo>(); 
	    // These two additions define the slot count that SetActiveSkill, Save and ResetProperties
	    // work with.
	    m_activeSkill.Add(m_initEnabledSkill1);
		m_activeSkill.Add(m_initEnabledSkill2);
	    
	    // Later instances do not replace the first one as the singleton.
	    if(m_instance == null)
            m_instance = this;
	}
	
    /// <summary>
    /// Looks each bone up by name, so it needs Start to have filled m_defaultBoneStuff; a bone name
    /// not captured there makes the dictionary indexer throw KeyNotFoundException.
    /// </summary>
    public virtual void SetBindPose(Transform[] bones)
    {
        foreach (Transform bone in bones)
        {
            bone.localRotation = m_defaultBoneStuff[bone.name];
        }
    }

    public virtual void SetPlayerId(int id)
    {
        m_playerId = id;
    }
    public virtual int GetPlayerId()
    {
        return m_playerId;
    }
    
	/// <summary>
	/// Refills hp, stamina and stun from m_actorInfo and clears the combo and fall timer. Spawn,
	/// OnDeath and Load all reach this method.
	/// </summary>
	public override void Reset()
	{
		base.Reset();
		m_hp = m_actorInfo.hp;
		m_stamina = m_actorInfo.stamina;
		m_stun = m_actorInfo.stun;
		m_hitsCombo = 0;
		m_checkFallingTimer = 0;
	}
    public virtual void SetSpawnPoint(GameObject spawnPoint)
    {
        m_spawnPoint = spawnPoint;
    }
    public virtual void Spawn()
    {
        Reset();
    }
    /// <summary>
    /// Death leads straight to Spawn, which only calls Reset here.
    /// </summary>
    public virtual void OnDeath()
    {
        Spawn();
    }
    /// <summary>
    /// The state check keeps Death_Enter from running twice; each run multiplies the death
    /// animation speed by 0.4 again.
    /// </summary>
    public override void ForceDeath()
    {
        base.ForceDeath();
        if (!IsInState(EFsmState.Death))
            ChangeStateTo(EFsmState.Death);
    }
	/// <summary>
	/// Counts are stored next to the lists, and both lists are cleared first, so saving repeatedly
	/// into the same GameData does not append duplicates.
	/// </summary>
	public virtual bool Save(GameData gameData)
	{
		gameData.m_actorName = m_name;
		gameData.m_actorHealthPot = m_actorInfo.healthPot;
		gameData.m_actorMoney = m_actorInfo.money;
		gameData.m_propertyCount = m_propertyData.Length;
		gameData.m_propertyLevel.Clear();
		for(int i = 0; i < m_propertyData.Length; ++i)
			gameData.m_propertyLevel.Add(m_propertyData[i].currentLevel);
		gameData.m_activeSkillCount = m_activeSkill.Count;
		gameData.m_activeSkill.Clear();
		for (int i = 0; i < m_activeSkill.Count; ++i)
        {
            gameData.m_activeSkill.Add((int)m_activeSkill[i]);
            
        }
        return true;
	}
	/// <summary>
	/// Each saved level is pushed through OnLoadPropertyData so actor-info and skill levels follow
	/// it. gameData.m_propertyLevel must have at least m_propertyData.Length entries. Reset runs
	/// last so the refill reads m_actorInfo after the level setters have run.
	/// </summary>
	public virtual bool Load(GameData gameData)
	{
		m_actorInfo.healthPot = gameData.m_actorHealthPot;
		m_actorInfo.money = gameData.m_actorMoney;
		for(int i = 0; i < m_propertyData.Length; ++i)
		{
			m_propertyData[i].currentLevel = gameData.m_propertyLevel[i];
			OnLoadPropertyData(m_propertyData[i]);
		}
		m_activeSkill.Clear();
		for(int i = 0; i < gameData.m_activeSkillCount; ++i)
      {
        
          m_activeSkill.Add((ESkillType)gameData.m_activeSkill[i]);
        
        }
		Reset();
        return true;
	}
 
	public virtual ControllableActorPropertyData[] GetAllPropertyData()
	{
		return m_propertyData;
	}	
	/// <summary>
	/// Returns the first entry of the given type whose skillType is Invalid, which matches any
	/// requested skill, or equals the requested skill. Returns null when nothing matches;
	/// ApplyInput calls IsLocked on the result directly, so entries for JumpAttack, HeavyAttack and
	/// ShoulderAttack must exist.
	/// </summary>
	public virtual ControllableActorPropertyData GetPropertyData(EPropertyType type, ESkillType skillType)
	{
		for(int i = 0; i < m_propertyData.Length; ++i)
			if (m_propertyData[i].propertyType == type)
				if (m_propertyData[i].skillType == ESkillType.Invalid ||
				    m_propertyData[i].skillType == skillType)
					return m_propertyData[i];
		return null;
	}
	/// <summary>
	/// Only the stored levels become zero; OnLoadPropertyData is not called here. The two active
	/// slots then return to the recover skills.
	/// </summary>
	public virtual void ResetProperties()
	{
		m_propertyData[0].currentLevel = 0;
		m_propertyData[1].currentLevel = 0;
		m_propertyData[2].currentLevel = 0;
		m_propertyData[3].currentLevel = 0;
		m_propertyData[4].currentLevel = 0;
		m_propertyData[5].currentLevel = 0;
		m_propertyData[6].currentLevel = 0;
		m_propertyData[7].currentLevel = 0;
		m_propertyData[8].currentLevel = 0;
		m_propertyData[9].currentLevel = 0;
		m_propertyData[10].currentLevel = 0;
		m_propertyData[11].currentLevel = 0;
		m_propertyData[12].currentLevel = 0;
        SetActiveSkill(0, m_RecoverSkill1);
        SetActiveSkill(1, m_RecoverSkill2);
	}
	/// <summary>
	/// A Defence level also sets the stun level. Skill entries are routed to every m_skillList
	/// entry of the matching type.
	/// </summary>
	public virtual void OnLoadPropertyData(ControllableActorPropertyData propertyData)
	{
		switch(propertyData.propertyType)
		{
			case EPropertyType.Hp:
				m_actorInfo.SetHpLevel(propertyData.currentLevel);
				break;
			case EPropertyType.Attack:
				m_actorInfo.SetAttackLevel(propertyData.currentLevel);
				break;
			case EPropertyType.Defence:
				m_actorInfo.SetDefenceLevel(propertyData.currentLevel);
                m_actorInfo.SetStunLevel(propertyData.currentLevel);
				break;
			case EPropertyType.Stamina:
				m_actorInfo.SetStaminaLevel(propertyData.currentLevel);
				break;
			case EPropertyType.Skill:
				SetSkillLevel(propertyData.skillType, propertyData.currentLevel);
				break;
			default:
				Debug.Log("Unknown property type.");
				break;
		}	
	}
	/// <summary>
	/// Updates every entry whose type matches, not only the first.
	/// </summary>
	public virtual void SetSkillLevel(ESkillType skillType, int skillLevel)
	{
		for(int i = 0; i < m_skillList.Length; ++i)
			if(m_skillList[i].type == skillType)
				m_skillList[i].currentLevel = skillLevel;
	} 	
	public virtual List<ESkillType> GetActiveSkillList()
	{
		return m_activeSkill;
	}
	/// <summary>
	/// Valid indices are 0 to Count-1, which is 0 and 1 after Awake. Any other index logs an error
	/// and changes nothing.
	/// </summary>
	public virtual void	SetActiveSkill(int index, ESkillType skillType)
	{
        if (index < m_activeSkill.Count && index >= 0)
    		m_activeSkill[index] = skillType;
		else 
			Debug.LogError("Out of boundary, SetActiveSkill(int : index,  skillType : ESkillType).");
	}
	public virtual float	GetHitsComboCountDownTime() { return m_hitsComboTimer; }
	public virtual int	GetHitsCombo() { return m_hitsCombo; }
    /// <summary>
    /// Activates the fireball only when it is inactive; Update closes it again after 30 frames.
    /// </summary>
    public virtual void fireBall(){
         if(!m_fireBall.active){
			m_fireBall.SetActiveRecursively(true);
		}
    }
	public virtual void closeFireBall(){
         if(m_fireBall.active){
			m_fireBall.SetActiveRecursively(false);
		}
    }
	public virtual void DisplayBlood(Vector3 pos)
	{
		if(m_SmallBlood)
		{
			m_SmallBlood.transform.position = pos;
			m_SmallBlood.SetActiveRecursively(true);
		}
	}
	/// <summary>
	/// Flips the effect's active state; Start calls this once, so the object ends up in the
	/// opposite of its scene state.
	/// </summary>
	public virtual void xuewuActive(){
		if(!m_xuewu_1.active){
			m_xuewu_1.SetActiveRecursively(true);
		}
		else{
			m_xuewu_1.SetActiveRecursively(false);
		}
    }
	/// <summary>
	/// Scales every spawned attack by the current skill's additive rate, so m_currentSkill must be
	/// a valid index whenever base.SummonAttack returns attacks.
	/// </summary>
	public override Actor[] SummonAttack()
	{
        Actor[] attacks = base.SummonAttack();
		if ( attacks == null ) return null;

        for (int i=0; i<attacks.Length; ++i)
            attacks[i].SetFatherRate(m_skillList[m_currentSkill].GetAttackAdditiveRate());
		return attacks;
	}
    /// <summary>
    /// GameObject.Find returns null when no object has that name; a null m_targetBoss disables the
    /// scripted block in Update. All states are registered before the first ChangeStateTo, and bone
    /// rotations are captured before any exit callback calls SetBindPose.
    /// </summary>
    public override void Start()
    {
	    base.Start();
		m_targetBoss = GameObject.Find("Boss_Level_6");
		m_targetControl = GameObject.Find("wall1");
		m_SmallBlood = GameObject.Find("bloodSmall");
		xuewuActive();
		closeFireBall();
        if (m_SmallBlood && m_SmallBlood.active == true)
        {
            m_SmallBlood.active = false;
        }
        // Idle goes through InheritState while every other state is added as a new State built
        // from this class's callbacks.
        InheritState(EFsmState.Idle, Idle_Enter, Idle_Update, Idle_Exit);
		AddState(new State(EFsmState.Walk, Walk_Enter, Walk_Update, Walk_Exit));
		AddState(new State(EFsmState.Run, Run_Enter, Run_Update, Run_Exit));
		AddState(new State(EFsmState.Jump, Jump_Enter, Jump_Update, Jump_Exit));
		AddState(new State(EFsmState.Attack, Attack_Enter, Attack_Update, Attack_Exit));
		AddState(new State(EFsmState.Climb, Climb_Enter, Climb_Update, Climb_Exit));
		AddState(new State(EFsmState.SpecialAttack, SpecialAttack_Enter, SpecialAttack_Update, SpecialAttack_Exit));
		AddState(new State(EFsmState.Hurt, Hurt_Enter, Hurt_Update, Hurt_Exit));
		AddState(new State(EFsmState.Fall, Fall_Enter, Fall_Update, Fall_Exit));
		AddState(new State(EFsmState.FallLand, FallLand_Enter, FallLand_Update, FallLand_Exit));
		AddState(new State(EFsmState.Death, Death_Enter, Death_Update, Death_Exit));
		AddState(new State(EFsmState.FallDown, FallDown_Enter, FallDown_Update, FallDown_Exit));
		AddState(new State(EFsmState.MoveToTarget, MoveToTarget_Enter, MoveToTarget_Update, MoveToTarget_Exit));
		AddState(new State(EFsmState.GetUp, GetUp_Enter, GetUp_Update, GetUp_Exit));


   

		// Requires a SkinnedMeshRenderer on m_renderObj; its bone rotations at this moment become
		// the pose that SetBindPose restores.
		SkinnedMeshRenderer skin = m_renderObj.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer; 
        m_defaultBoneStuff = new Dictionary<string, Quaternion>();
        foreach (Transform bone in skin.bones)
        {
            m_defaultBoneStuff.Add(bone.name, bone.localRotation);
        }
        ChangeStateTo(EFsmState.Idle);
        InputManager.GetInstance().Register(gameObject);
     
    }
    
	public virtual bool ReturnControlActor()
	{
		return m_controrActor;
	}
	/// <summary>
	/// Toggles the flag; ReturnControlActor reports it.
	/// </summary>
	public virtual void SetControlActor()
	{
		if(m_controrActor)
			m_controrActor = false;
		else
			m_controrActor = true;
    }
    
    /// <summary>
    /// The scripted checks and the fireball timer run before the pause check, so they also run
    /// while the game is paused; stamina and combo timers do not.
    /// </summary>
    public override void Update()
    {
        base.Update();
		// When the controller, the boss object and TheFinalWar.idle are all present or true, the
		// actor is forced to Idle, the control flag flips, and the wind effect is turned off; this
		// repeats on every Update where all three hold.
		if(FindTheFinalWar.Singleton().control()!= null)
		{
			if(m_targetBoss != null)
			{
				if(TheFinalWar.idle == true)
				{	
					ChangeStateTo(EFsmState.Idle);
					Debug.Log("control OK");
					SetControlActor();
					
					if(m_wind.active){
						m_wind.SetActiveRecursively(false);
					}
				}
			}		
		}	
		
		// close_Awake consumes the signal, so the Idle reset and ResetProperties happen once per
		// signal.
		if(TheFinalWar_2.Singleton().charactor_Awake())
        {
            ChangeStateTo(EFsmState.Idle);
            ResetProperties();
            TheFinalWar_2.Singleton().close_Awake();
        }
		// Counts frames, not seconds, so how long the fireball stays up depends on the frame rate,
		// for example 0.5 s at 60 fps.
		if(m_fireBall.active){
				timeControl += 1;
		}
		if(timeControl >= 30)
		{
			closeFireBall();
			timeControl = 0;
		}
		if (SceneManager.Singleton().IsGamePaused())
            return;
		UpdateStamina();
	    UpdateHitsCombo();
		
    }

    /// <summary>
    /// Runs after every Update, so the fall check sees state changes made earlier in the same
    /// frame.
    /// </summary>
    public virtual void LateUpdate()
    {
        UpdateFall();
    }
    public virtual int GetHealthPot()
    {
        return m_actorInfo.healthPot;
    }
 
    /// <summary>
    /// Every hit that the base accepts increments the combo and restarts its window at
    /// m_hitsComboTime.
    /// </summary>
    public override bool OnTriggerAttacked(Collision collision)
    {
        if(base.OnTriggerAttacked(collision))
        {
            m_hitsCombo++;
            m_hitsComboTimer = m_hitsComboTime;
            return true;
        }
		return false;
    }

	//----------------------------------------------------------------
	// get / set / use controll-value
	//----------------------------------------------------------------
    public virtual void UpdateHitsCombo()
    {
        // The timer counts down each frame. When it reaches zero it is clamped to 0 and the combo
        // is cleared; with the default 3 s, hits 2.9 s apart keep the combo growing.
        m_hitsComboTimer -= Time.deltaTime;
        if (m_hitsComboTimer > 0)
            return;
        m_hitsComboTimer = 0;
        m_hitsCombo = 0;
    }
    public override int GetStamina()
    {
        return (int)m_stamina;
    }
    /// <summary>
    /// Clamps to 999,999,999 and writes that back, so the stored value never exceeds nine digits
    /// once it has been read.
    /// </summary>
    public virtual int GetMoney()
    {
		if(m_actorInfo.money >= 1000000000)
			m_actorInfo.money = 999999999;
        return m_actorInfo.money;
    }
    /// <summary>
    /// Works only with at least one pot and when hp or stamina is below maximum; it refills both
    /// fully and consumes a single pot.
    /// </summary>
    public virtual bool UseHealthPot()
    {
        if (m_actorInfo.healthPot > 0 && (m_hp < GetMaxHp() || m_stamina < GetMaxStamina()))
        {
            PlaySound(0, (int)ActorSounds.CancelUse, false);
            m_actorInfo.healthPot--;
            m_hp = GetMaxHp();
            m_stamina = GetMaxStamina();
            return true;
        }
        return false;
    }
    public virtual int GetHealthPot_ForItem()
    {
        return m_actorInfo.healthPot;
    }
    public virtual void Add_HealthPot()
    {
        m_actorInfo.healthPot++;
    }	
    public virtual void BossUpHp()
    {
        m_hp = GetMaxHp();
    }
    /// <summary>
    /// Element types without a case fall out of the switch and do nothing.
    /// </summary>
    public virtual void IncreaseElement(EPickableElementType type, int count)
    {
        switch(type)
        {
            case EPickableElementType.Money : 
            {
                OnIncreaseMoney(count);
                break;
            }
            case EPickableElementType.HealthPot :
            {
                OnIncreaseHealthPot(count);
                break;
            }
            case EPickableElementType.None :
            {
                return;
            }
        }
    }
    public virtual void OnIncreaseMoney(int count)
    {
        // The cap is checked after the addition: 999,999,990 plus 20 gives 1,000,000,010, which
        // becomes 999,999,999.
        m_actorInfo.money += count;
        if (m_actorInfo.money >= 1000000000)
            m_actorInfo.money = 999999999;
    }
    public virtual void OnIncreaseHealthPot(int count)
    {
        // 98 pots plus 5 gives 103, which is clamped to 99.
        m_actorInfo.healthPot += count;
        if (m_actorInfo.healthPot >= 100)
            m_actorInfo.healthPot = 99;
    }
    /// <summary>
    /// Stops while dead. When stamina is full the timer is not restarted, so it stays at or below
    /// zero and the first recovery after spending stamina happens on the next frame.
    /// </summary>
    public virtual void	UpdateStamina()
    {
        if (IsDead())
            return;
        m_staminaRecoverTimer -= Time.deltaTime;
        if (m_staminaRecoverTimer > 0) 
            return;
        if (m_stamina >= GetMaxStamina()) return;
        m_stamina += m_staminaRecoverPoint;
        if (m_stamina > GetMaxStamina()) 
            m_stamina = GetMaxStamina();
        m_staminaRecoverTimer = m_staminaRecoverDeltaTime;
    }
    public virtual void UpdateFall()
    {
        // The timer grows only on frames shorter than Time.maximumDeltaTime while the actor is off
        // the ground, not on a moving platform and not in a state that is already airborne or
        // exempt; any other frame clears it. At about 60 fps, roughly nine consecutive frames
        // reach 0.15 s.
        if (Time.deltaTime < Time.maximumDeltaTime &&
            !m_onMovingPlatform && !m_physics.IsGrounded() && 
            !(IsInState(EFsmState.Jump) ||
            IsInState(EFsmState.Fall) ||
            IsInState(EFsmState.Death) ||
            IsInState(EFsmState.Climb) ||
            IsInState(EFsmState.Attack) ||
            IsInState(EFsmState.FallDown)))
            m_checkFallingTimer += Time.deltaTime;
        else
            m_checkFallingTimer = 0;
        
        if (m_checkFallingTimer < m_checkFallingDeltaTime) 
            return;
        // The timer is cleared before the switch so the next check starts again from zero.
        m_checkFallingTimer = 0;   
        ChangeStateTo(EFsmState.Fall);
    }
    /// <summary>
    /// Runs every physics step so movement never leaves the actor off m_fixedZAxisValue on the Z
    /// axis.
    /// </summary>
    public virtual void	FixedUpdate()
    {
         var v3 = transform.position;
         v3.z = m_fixedZAxisValue;
         transform.position = v3;
    }
    public override ActorInfo GetActorInfo()
    {
        return m_actorInfo;
    }
    /// <summary>
    /// Damage in Death is ignored. Otherwise, after the base applies it, the reaction is chosen in
    /// order: Death if dead, FallDown if stun is used up, Hurt otherwise.
    /// </summary>
    public override bool ApplyDamage(DamageInfo damageInfo)
    {
        if (IsInState(EFsmState.Death) || !base.ApplyDamage(damageInfo))
            return false;
        if (IsDead()) ChangeStateTo(EFsmState.Death);
        else if (m_stun <= 0) ChangeStateTo(EFsmState.FallDown);
        else ChangeStateTo(EFsmState.Hurt);
        return true;
    }
    public virtual bool OnFindTarget(Vector2 startPos, Vector2 endPos)
    {
        m_target = null;
        Camera camera = SceneManager.Singleton().GetMainCamera();
        // Screen points are turned into world points using the absolute camera z as depth, which
        // lands on the z = 0 plane when the camera looks straight along the z axis.
        Vector3 startPosInWorldCoordinate = camera.ScreenToWorldPoint(new Vector3(startPos.x, startPos.y,
            Mathf.Abs(camera.transform.position.z)));
        Vector3 endPosInWorldCoordinate = camera.ScreenToWorldPoint(new Vector3(endPos.x, endPos.y,
            Mathf.Abs(camera.transform.position.z)));
     
        RaycastHit hit = new RaycastHit();
        // Linecast reports the first collider on the enemy layers along the swipe.
        if (Physics.Linecast(startPosInWorldCoordinate, endPosInWorldCoordinate, out hit, m_enemyLayer.value))
        {
            if (m_target == null || Mathf.Abs(hit.collider.gameObject.transform.position.x - m_physics.GetPosition().x) <
                Mathf.Abs(m_target.transform.position.x - m_physics.GetPosition().x))
            {
                // The collider hit must carry an ActorProxy whose actor object has an Actor
                // component.
                m_target = (hit.collider.gameObject.GetComponent(typeof(ActorProxy)) as ActorProxy).GetActorObject().GetComponent(typeof(Actor)) as Actor;
             
            }
        }
        return m_target != null;
    }
    /// <summary>
    /// When IsOnIPhone is false this returns true and leaves m_target as it was. On touch input
    /// only the first touch is tested.
    /// </summary>
    public virtual bool FindTarget(InputInfo inputInfo)
    {
        if (!InputManager.GetInstance().IsOnIPhone())
            return true;
       
        m_target = null;
        for (int i = 0; i < inputInfo.m_touchCount && i < 1; ++i)
            if (OnFindTarget(inputInfo.m_startPoints[i], inputInfo.m_endPoints[i]))
                return true;
        return false;
    }
    /// <summary>
    /// Changes facing only and keeps the current speed; the jump and fall states use it for
    /// steering in the air.
    /// </summary>
    public virtual void UpdateMoveEx() 
    {
        InputManager inputMgr = InputManager.GetInstance();
        
        if (inputMgr.IsTriggerRunningLeft())
            m_physics.SetDirectionX(-1);
        else
        if (inputMgr.IsTriggerRunningRight())
            m_physics.SetDirectionX(1);
        else
        if (inputMgr.IsTriggerWalkingLeft())
            m_physics.SetDirectionX(-1);
        else
        if (inputMgr.IsTriggerWalkingRight())
            m_physics.SetDirectionX(1);
    }
    /// <summary>
    /// Running takes priority over walking. A stop or an empty input sets the speed to zero, and
    /// any other input leaves the speed unchanged.
    /// </summary>
    public virtual void UpdateMove()
    {
        InputManager inputMgr = InputManager.GetInstance();

        if (inputMgr.IsTriggerRunningLeft())
        {
            m_physics.SetDirectionX(-1);
            m_physics.SetSpeedX(m_physicsInfo.m_runSpeed);
        }
        else
        if (inputMgr.IsTriggerRunningRight())
        {
            m_physics.SetDirectionX(1);
            m_physics.SetSpeedX(m_physicsInfo.m_runSpeed);
        }
        else
        if (inputMgr.IsTriggerWalkingLeft())
        {
            m_physics.SetDirectionX(-1);
            m_physics.SetSpeedX(m_physicsInfo.m_walkSpeed);
        }
        else
        if (inputMgr.IsTriggerWalkingRight())
        {
            m_physics.SetDirectionX(1);
            m_physics.SetSpeedX(m_physicsInfo.m_walkSpeed);
        }
        else
        if (inputMgr.IsTriggerStopMoving() || inputMgr.IsNoInput())
        {
            m_physics.SetSpeedX(0);
        }
    }
    /// <summary>
    /// Only touch input turns the actor. A gamepad uses the run triggers; otherwise the actor faces
    /// the touch point, and a point at exactly the actor's x counts as right.
    /// </summary>
    public virtual void UpdateDirection(Vector2 posIn)
    {
        if (!InputManager.GetInstance().IsOnIPhone())
            return;
        if (GameOptionsManager.Singleton().IsUseGamePad())
        {
            if (InputManager.GetInstance().IsTriggerRunningRight())
                m_physics.SetDirectionX(1);
            else if (InputManager.GetInstance().IsTriggerRunningLeft())
                m_physics.SetDirectionX(-1);
            return;
        }
        Camera camera = SceneManager.Singleton().GetMainCamera();
        Vector3 posInWorldCoordinate = camera.ScreenToWorldPoint(new Vector3(posIn.x, posIn.y,
            Mathf.Abs(camera.transform.position.z)));
        if (posInWorldCoordinate.x >= m_physics.GetPosition().x)
            m_physics.SetDirectionX(1);
        else
            m_physics.SetDirectionX(-1);
    }
    /// <summary>
    /// Cycles through the first three m_skillList entries. Idle_Enter sets -1, so the sequence is
    /// 0, 1, 2, 0. The index advances even when stamina is too low for that skill and no state
    /// change follows.
    /// </summary>
    public virtual void NormalAttack(Vector2 pos)
    {
        UpdateDirection(pos);
        m_currentSkill++;
        if (m_currentSkill >= 3)
            m_currentSkill = 0;
        if (m_stamina < m_skillList[m_currentSkill].stamina)
            return;
        if (m_target == null)
            ChangeStateTo(EFsmState.Attack);
        else
            ChangeStateTo(EFsmState.MoveToTarget);
    }
    /// <summary>
    /// Uses the first skill of the requested type; it fails without a state change if the skill is
    /// missing or stamina is below its cost.
    /// </summary>
    public virtual bool NormalAttack(Vector2 pos, ESkillType skillType)
    {
        UpdateDirection(pos);
        int targetSkillIndex = -1;
        for (int i = 0; i < m_skillList.Length; ++i)
            if (m_skillList[i].type == skillType)
            {
                targetSkillIndex = i;
                break;
            }
        if (targetSkillIndex < 0 || m_stamina < m_skillList[targetSkillIndex].stamina)
            return false;
        m_currentSkill = targetSkillIndex;
        if (m_target == null)
            ChangeStateTo(EFsmState.Attack);
        else
            ChangeStateTo(EFsmState.MoveToTarget);
        return true;
    }
    /// <summary>
    /// Allowed only from the listed free states; it checks neither stamina nor m_target and goes
    /// straight to Attack.
    /// </summary>
    public virtual bool ApplyUiInput(ESkillType skillType)
    {
        if (SceneManager.Singleton().IsGamePaused())
            return false;
        int targetSkillIndex = -1;
        for (int i = 0; i < m_skillList.Length; ++i)
            if (m_skillList[i].type == skillType)
            {
                targetSkillIndex = i;
                break;
            }
        if (targetSkillIndex < 0)
            return false;
        if (IsInState(EFsmState.Idle) ||
            IsInState(EFsmState.Walk) ||
            IsInState(EFsmState.Run) ||
            IsInState(EFsmState.Hurt) ||
            IsInState(EFsmState.GetUp))
        {
            m_currentSkill = targetSkillIndex;
            ChangeStateTo(EFsmState.Attack);
            return true;
        }
        return false;
    }
    public virtual bool CanCombo(InputInfo inputInfo)
    {
        // The input counts as an attack if it shares any bit with the Attack mask.
        return (inputInfo.m_inputType & EInputCommand.Attack) != 0;
    }
    /// <summary>
    /// Replays only the first queued attack input, then empties the whole pool, so non-attack
    /// inputs buffered during the attack are dropped.
    /// </summary>
    public override void Combo()
    {
        for (int i = 0; i < m_inputPool.Count; ++i)
        {
            if (CanCombo(m_inputPool[i]))
            {
                FindTarget(m_inputPool[i]);
                NormalAttack(m_inputPool[i].m_endPoints[0]);
                break;
            }
        }
        m_inputPool.Clear();
    }
    /// <summary>
    /// In busy states the input is buffered. Otherwise the commands are checked in priority order:
    /// Attack, JumpAttack, HeavyAttack, ShoulderAttack, then Jump; a locked skill falls through to
    /// the next check.
    /// </summary>
    public virtual void ApplyInput(InputInfo inputInfo)
    {
        if(! (IsInState(EFsmState.Idle) ||
            IsInState(EFsmState.Walk) || IsInState(EFsmState.Run) || IsInState(EFsmState.Hurt)))
        {
         // Keeps only the two newest entries: [A, B] followed by C becomes [B, C].
         if (m_inputPool.Count > 1)
                m_inputPool.RemoveAt(0);
            m_inputPool.Add(inputInfo);
        }
        else
        { 
            // A free state starts from a clean buffer so stale inputs cannot fire later through
            // Combo.
            m_inputPool.Clear();
            
            m_currentInputInfo = inputInfo;
            if ((inputInfo.m_inputType & EInputCommand.Attack) != 0)
            {
                FindTarget(inputInfo);
                NormalAttack(inputInfo.m_endPoints[0]);
                
            }
            else if ((inputInfo.m_inputType & EInputCommand.JumpAttack) != 0 
                && !GetPropertyData(EPropertyType.Skill, ESkillType.JumpAttack).IsLocked())
            {
                FindTarget(inputInfo);
                NormalAttack(inputInfo.m_endPoints[0], ESkillType.JumpAttack);
                
            }
            else if ((inputInfo.m_inputType & EInputCommand.HeavyAttack) != 0 
                && !GetPropertyData(EPropertyType.Skill, ESkillType.HeavyAttack).IsLocked())
            {
                FindTarget(inputInfo);
                NormalAttack(inputInfo.m_endPoints[0], ESkillType.HeavyAttack);
            }
            else if ((inputInfo.m_inputType & EInputCommand.ShoulderAttack) != 0  
                && !GetPropertyData(EPropertyType.Skill, ESkillType.ShoulderAttack).IsLocked())
            {
                FindTarget(inputInfo);
                NormalAttack(inputInfo.m_endPoints[0], ESkillType.ShoulderAttack);
            }
            else if ((inputInfo.m_inputType & EInputCommand.Jump) != 0)
            {
                // One Idle update runs first so a held movement input can switch to Walk or Run
                // before the jump check, which accepts those states.
                if (IsInState(EFsmState.Idle))
                    GetCurrentState().Update();
              
                // With touch input, a swipe that finds a target turns into a normal attack instead
                // of a jump.
                if (FindTarget(inputInfo) == true && 
                    InputManager.GetInstance().IsOnIPhone() )
                    NormalAttack(inputInfo.m_endPoints[0]);
                else if (IsInState(EFsmState.Idle) ||
                         IsInState(EFsmState.Walk) ||
                         IsInState(EFsmState.Run) )
                    ChangeStateTo(EFsmState.Jump);
            }
           
        }
      
    }
    public static ControllableActor Singleton()
    {
        return m_instance;
    }
    
    /// <summary>
    /// Accepts points within ±m_climbTriggerOffset.x of the ladder's x and at least offset.y above
    /// the actor. With the ladder at x=10, the offset (1, 0.5) and the actor at y=2, the accepted
    /// zone is x in [9, 11] with y ≥ 2.5.
    /// </summary>
    public virtual bool IsInUpArea(Vector2 pos)
    {
        Camera camera = SceneManager.Singleton().GetMainCamera();
        Vector3 posInWorldCoordinate = camera.ScreenToWorldPoint(new Vector3(pos.x, pos.y,
            Mathf.Abs(camera.transform.position.z)));

        if (posInWorldCoordinate.x < m_ladderTriggerPosition.x - m_climbTriggerOffset.x ||
           posInWorldCoordinate.x > m_ladderTriggerPosition.x + m_climbTriggerOffset.x ||
           posInWorldCoordinate.y < transform.position.y + m_climbTriggerOffset.y)
            return false;
        return true;
    }
    public virtual bool IsInDownArea(Vector2 pos)
    {
        // Uses the same x band as the up area, but accepts any point at or below the actor's y.
        Camera camera = SceneManager.Singleton().GetMainCamera();
        Vector3 posInWorldCoordinate = camera.ScreenToWorldPoint(new Vector3(pos.x, pos.y,
            Mathf.Abs(camera.transform.position.z)));

        if (posInWorldCoordinate.x < m_ladderTriggerPosition.x - m_climbTriggerOffset.x ||
           posInWorldCoordinate.x > m_ladderTriggerPosition.x + m_climbTriggerOffset.x ||
           posInWorldCoordinate.y > transform.position.y)
            return false;
        return true;
    }
    // Ladder checking.
    public virtual bool 	IsTriggerClimbUp()
    {
        // When IsOnIPhone is true, a joystick Y below -0.5 returns true; otherwise a gamepad
        // defers to InputManager and touch needs the first touch inside the up area. On desktop
        // the W key, joystick Y above 0.5 or a held mouse button in the up area counts.
        if (InputManager.GetInstance().IsOnIPhone())
        {
            
            if (GetInputJoystickNameNegative(EInputStringName.JoystickY.ToString(), 0))
            {
                if (Input.GetKey(KeyCode.W))
                    return true;
                if (Input.GetMouseButton(0) && IsInUpArea(Input.mousePosition))
                    return true;
                if (GetInputJoystickNameNegative(EInputStringName.JoystickY.ToString(), 0))
                    return true;
                return false;
          }
            if (GameOptionsManager.Singleton().IsUseGamePad())
                  return InputManager.GetInstance().IsTriggerClimbUp();
            else
            {
                if (Input.touchCount < 1 || !IsInUpArea(Input.GetTouch(0).position))
                    return false;
            }
        }
        else
        {
            if (Input.GetKey(KeyCode.W))
                return true;
            if (GetInputJoystickNamePositive(EInputStringName.JoystickY.ToString(), 0))
                return true;
            if (Input.GetMouseButton(0) && IsInUpArea(Input.mousePosition))
                return true;
            return false;
        }
        return true;
    }
    /// <summary>
    /// Mirror of IsTriggerClimbUp, using the S key and the down area. The joystick direction tested
    /// is positive Y when IsOnIPhone is true and negative Y on desktop.
    /// </summary>
    public virtual bool 	IsTriggerClimbDown()
    {
        if (InputManager.GetInstance().IsOnIPhone())
        {

            if (GetInputJoystickNamePositive(EInputStringName.JoystickY.ToString(), 0))
            {
                if (Input.GetKey(KeyCode.S))
                    return true;
                if (Input.GetMouseButton(0) && IsInDownArea(Input.mousePosition))
                    return true;
                if (GetInputJoystickNamePositive(EInputStringName.JoystickY.ToString(), 0))
                    return true;

                return false;
            }

            if (GameOptionsManager.Singleton().IsUseGamePad())
                return InputManager.GetInstance().IsTriggerClimbDown();
            else
            {
                if (Input.touchCount < 1 || !IsInDownArea(Input.GetTouch(0).position))
                    return false;
            }
        }
        else
        {
            if (Input.GetKey(KeyCode.S))
                return true;
            if (Input.GetMouseButton(0) && IsInDownArea(Input.mousePosition))
                return true;
            if (GetInputJoystickNameNegative(EInputStringName.JoystickY.ToString(), 0))
                return true;
            return false;
        }
        return true;
    }
    /// <summary>
    /// The baseline moves only when the height leaves the 0.05 band. If it stays inside the band
    /// for more than 0.1 s this returns true once and restarts the timer; slow drift totalling
    /// under 0.05 also counts as blocked.
    /// </summary>
    public virtual bool BlockOnYAxis()
    {
        if (Mathf.Abs(m_prePosY - GetPhysics().GetPosition().y) < m_blockDeviation)
        {
            m_blockTimer += Time.deltaTime;
            if (m_blockTimer > m_blockMaxTime)
            {
                m_blockTimer = 0;
                return true;
            }
        }
        else
        {
            m_prePosY = GetPhysics().GetPosition().y;
            m_blockTimer = 0;
        }
        return false;
    }
	
    //----------------------------------------------------------------
    // StateMachine callback.
    //----------------------------------------------------------------
    public override void Idle_Enter()
    {
        // -1 marks that no skill is chosen, so the next NormalAttack starts the chain at index 0.
        EnableLastSkillBounding(false);
        m_currentSkill = -1;
        m_animation.CrossFade(AnimationType.Get(EAnimationType.Idle), 0.2f);
        m_physics.SetSpeedX(0);
    }
    public override void Idle_Update()
    {
        InputManager inputMgr = InputManager.GetInstance();
        // Climbing up starts only inside a LadderDown trigger and climbing down only inside a
        // LadderUp trigger. The ladder check outranks movement, and running outranks walking.
        if (m_enterLadderDownTrigger && IsTriggerClimbUp() ||
            m_enterLadderUpTrigger && IsTriggerClimbDown())
            ChangeStateTo(EFsmState.Climb);
        else
        if (inputMgr.IsTriggerRunningLeft())
        {
            m_physics.SetDirectionX(-1);
            ChangeStateTo(EFsmState.Run);
        }
        else
        if (inputMgr.IsTriggerRunningRight())
        {
            m_physics.SetDirectionX(1);
            ChangeStateTo(EFsmState.Run);
        }
        else
        if (inputMgr.IsTriggerWalkingLeft())
        {
            m_physics.SetDirectionX(-1);
            ChangeStateTo(EFsmState.Walk);
        }
        else
        if (inputMgr.IsTriggerWalkingRight())
        {
            m_physics.SetDirectionX(1);
            ChangeStateTo(EFsmState.Walk);
        }
    }
    public override void Idle_Exit()
    {
    }
 
    /// <summary>
    /// The Hurt clip plays once so Hurt_Update can detect its end; any running hit combo is
    /// cleared.
    /// </summary>
    public virtual void Hurt_Enter()
    {
        EnableCurrentSkillBounding(false);
        m_animation.Stop();
        m_animation[AnimationType.Get(EAnimationType.Hurt)].wrapMode = WrapMode.Once;
        m_animation.Play(AnimationType.Get(EAnimationType.Hurt));
        m_physics.SetSpeedX(0);
        PlaySound(0, (int)ActorSounds.Hurt, false);
        m_hitsCombo = 0;
    }
    public virtual void Hurt_Update()
    {
        if (m_animation.isPlaying)
            return;
        ChangeStateTo(EFsmState.Idle);
    }
    /// <summary>
    /// Stopping the animation can leave bones mid-pose, so the bind pose captured in Start is
    /// restored.
    /// </summary>
    public virtual void Hurt_Exit()
    {
        EnableCurrentSkillBounding(false);
        m_animation.Stop();
		SkinnedMeshRenderer skin = m_renderObj.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer; 
        var bones  =  skin.bones;
        SetBindPose(bones);
    }
    public virtual void Walk_Enter()
    {
        m_animation.CrossFade(AnimationType.Get(EAnimationType.Walk), 0.2f);
        m_physics.SetSpeedX(m_physicsInfo.m_walkSpeed);
        m_physics.SetImpulse(Vector3.zero);
    }
    /// <summary>
    /// While touching a pushable box the looping push animation replaces walking. Walk changes to
    /// Run only through the run triggers, and no input or an explicit stop returns to Idle.
    /// </summary>
    public virtual void Walk_Update()
    {
        if (m_canPushBox)
        {
            if (!m_animation.IsPlaying(AnimationType.Get(EAnimationType.Push)))
            {
                m_animation[AnimationType.Get(EAnimationType.Push)].wrapMode = WrapMode.Loop;
                m_animation.CrossFade(AnimationType.Get(EAnimationType.Push), 0.2f);
            }
        }
        else
            m_animation.CrossFade(AnimationType.Get(EAnimationType.Walk), 0.2f);
        InputManager inputMgr = InputManager.GetInstance();
        if (m_enterLadderDownTrigger && IsTriggerClimbUp() ||
            m_enterLadderUpTrigger && IsTriggerClimbDown())
            ChangeStateTo(EFsmState.Climb);
        else
        if (inputMgr.IsNoInput())
            ChangeStateTo(EFsmState.Idle);
        else
        if (inputMgr.IsTriggerRunningLeft())
        {
            m_physics.SetDirectionX(-1);
            ChangeStateTo(EFsmState.Run);
        }
        else
        if (inputMgr.IsTriggerRunningRight())
        {
            m_physics.SetDirectionX(1);
            ChangeStateTo(EFsmState.Run);
        }
        else
        if (inputMgr.IsTriggerWalkingLeft())
            m_physics.SetDirectionX(-1);
        else
        if (inputMgr.IsTriggerWalkingRight())
            m_physics.SetDirectionX(1);
        else
        if (inputMgr.IsTriggerStopMoving())
            ChangeStateTo(EFsmState.Idle);

	}
    public virtual void Walk_Exit()
    {
    }
    public virtual void Run_Enter()
    {
        m_animation.CrossFade(AnimationType.Get(EAnimationType.Run), 0.2f);
        m_physics.SetSpeedX(m_physicsInfo.m_runSpeed);
        m_physics.SetImpulse(Vector3.zero);
    }
    /// <summary>
    /// Mirror of Walk_Update: the walk triggers drop to Walk, and the run triggers only change
    /// facing.
    /// </summary>
    public virtual void Run_Update()
    {
        if (m_canPushBox)
        {
            if (!m_animation.IsPlaying(AnimationType.Get(EAnimationType.Push)))
            {
                m_animation[AnimationType.Get(EAnimationType.Push)].wrapMode = WrapMode.Loop;
                m_animation.CrossFade(AnimationType.Get(EAnimationType.Push), 0.2f);
            }
        }
        else
            m_animation.CrossFade(AnimationType.Get(EAnimationType.Run), 0.2f);
        InputManager inputMgr = InputManager.GetInstance();
        if (m_enterLadderDownTrigger && IsTriggerClimbUp() ||
            m_enterLadderUpTrigger && IsTriggerClimbDown())
            ChangeStateTo(EFsmState.Climb);
        else
        if (inputMgr.IsNoInput())
            ChangeStateTo(EFsmState.Idle);
        else
        if (inputMgr.IsTriggerWalkingLeft())
        {
            m_physics.SetDirectionX(-1);
            ChangeStateTo(EFsmState.Walk);
        }
        else
        if (inputMgr.IsTriggerWalkingRight())
        {
            m_physics.SetDirectionX(1);
            ChangeStateTo(EFsmState.Walk);
        }
        else
        if (inputMgr.IsTriggerRunningLeft())
            m_physics.SetDirectionX(-1);
        else
        if (inputMgr.IsTriggerRunningRight())
            m_physics.SetDirectionX(1);
        else
        if (inputMgr.IsTriggerStopMoving())
            ChangeStateTo(EFsmState.Idle);

    }
    public virtual void Run_Exit()
    {
    }
    /// <summary>
    /// With touch input and no gamepad, facing comes from the start of the second touch if there
    /// are two or more touches, else the first, compared with the actor's screen x.
    /// </summary>
    public virtual void Jump_Enter()
    {
        if (InputManager.GetInstance().IsOnIPhone() && !GameOptionsManager.Singleton().IsUseGamePad())
        {
            int direction = 0;
            if (m_currentInputInfo.m_touchCount > 1)
                direction = m_currentInputInfo.m_startPoints[1].x <= 
                    SceneManager.Singleton().GetMainCamera().WorldToScreenPoint( m_physics.GetPosition()).x ? -1: 1;
            else
                 direction = m_currentInputInfo.m_startPoints[0].x <= 
                    SceneManager.Singleton().GetMainCamera().WorldToScreenPoint(m_physics.GetPosition()).x ? -1: 1;
            m_physics.SetDirectionX(direction);
        }
        // Exact equality, so JumpAttack applies only when no other command bits are set; it gives
        // a vertical walk-height jump. One touch gives a run jump, two a walk jump, three a
        // vertical jump, and any other count keeps the current speeds and skips the begin
        // animation.
        if (m_currentInputInfo.m_inputType == EInputCommand.JumpAttack)
        {
            m_physics.SetSpeedY(m_physicsInfo.m_walkJumpSpeed);
            m_physics.SetSpeedX(0);
            m_animation.Play(AnimationType.Get(EAnimationType.JumpBegin));
        }
        else if (m_currentInputInfo.m_touchCount == 1)
        {
            m_physics.SetSpeedY(m_physicsInfo.m_runJumpSpeed);
            m_physics.SetSpeedX(m_physicsInfo.m_runSpeed);
            m_animation.Play(AnimationType.Get(EAnimationType.JumpBegin));
        }
        else if (m_currentInputInfo.m_touchCount == 2)
        {
            m_physics.SetSpeedY(m_physicsInfo.m_walkJumpSpeed);
            m_physics.SetSpeedX(m_physicsInfo.m_walkSpeed);
            m_animation.Play(AnimationType.Get(EAnimationType.JumpBegin));
        }
        else if (m_currentInputInfo.m_touchCount == 3)
        {
            m_physics.SetSpeedX(0);
            m_physics.SetSpeedY(m_physicsInfo.m_walkJumpSpeed);
            m_animation.Play(AnimationType.Get(EAnimationType.JumpBegin));
        }
        m_animation.PlayQueued(AnimationType.Get(EAnimationType.Jump));
    }
	/// <summary>
	/// Steers in the air and hands over to Fall once vertical speed stops rising or BlockOnYAxis
	/// reports no upward progress.
	/// </summary>
	public virtual void Jump_Update()
    {
        UpdateMoveEx();
        if (!(m_physics.GetSpeedY() <= 0 || BlockOnYAxis()))
        {
            return;
        }
        ChangeStateTo(EFsmState.Fall);
    }
    /// <summary>
    /// Clears upward speed so Fall starts without any leftover rise.
    /// </summary>
    public virtual void Jump_Exit()
    {
        m_physics.SetSpeedY(0);
    }
    public virtual void Fall_Enter()
    {
        m_animation.CrossFade(AnimationType.Get(EAnimationType.Fall), 0.1f);
    }
    /// <summary>
    /// Keeps air steering until the physics reports ground, then lands.
    /// </summary>
    public virtual void Fall_Update()
    {
        UpdateMoveEx();
        if (!m_physics.IsGrounded())
        {
            return;
        }
        ChangeStateTo(EFsmState.FallLand);
    }
    public virtual void Fall_Exit()
    {
    }
    public virtual void FallLand_Enter()
    {
        m_animation.CrossFade(AnimationType.Get(EAnimationType.JumpLand), 0.1f);
        m_physics.SetSpeedX(0);
        PlaySound(1, (int)ActorSounds.JumpDown, false);
    }
    /// <summary>
    /// Waits for the landing clip. Idle is entered first, then the checks below may replace it in
    /// the same call with Climb, Run or Walk.
    /// </summary>
    public virtual void FallLand_Update()
    {
        if (m_animation.isPlaying)
        {
            return;
        }
        ChangeStateTo(EFsmState.Idle);

        InputManager inputMgr = InputManager.GetInstance();
        if (m_enterLadderDownTrigger && IsTriggerClimbUp() ||
            m_enterLadderUpTrigger && IsTriggerClimbDown())
            ChangeStateTo(EFsmState.Climb);
        else
        if (inputMgr.IsTriggerRunningLeft())
        {
            m_physics.SetDirectionX(-1);
            ChangeStateTo(EFsmState.Run);
        }
        else
        if (inputMgr.IsTriggerRunningRight())
        {
            m_physics.SetDirectionX(1);
            ChangeStateTo(EFsmState.Run);
        }
        else
        if (inputMgr.IsTriggerWalkingLeft())
        {
            m_physics.SetDirectionX(-1);
            ChangeStateTo(EFsmState.Walk);
        }
        else
        if (inputMgr.IsTriggerWalkingRight())
        {
            m_physics.SetDirectionX(1);
            ChangeStateTo(EFsmState.Walk);
        }
    }

    public virtual void FallLand_Exit()
    {
    }

    /// <summary>
    /// Stop distance is half the target's x scale plus the skill range; a scale of 2 with a range
    /// of 1.5 stops 2.5 units away. Requires m_target and a valid m_currentSkill.
    /// </summary>
    public virtual void MoveToTarget_Enter()
    {
        m_animation.CrossFade(AnimationType.Get(EAnimationType.Run), 0.2f);
        m_actorAction = new MoveActorAction(this, m_target, m_physicsInfo.m_runSpeed, m_target.GetActorInfo().scale.x/2 + m_skillList[m_currentSkill].attackRange, true);
        m_actorAction.Enter();
    }
    /// <summary>
    /// With a gamepad the approach is skipped. Otherwise Attack follows once the move action
    /// finishes, whether it succeeded or not.
    /// </summary>
    public virtual void MoveToTarget_Update()
    {
        if (GameOptionsManager.Singleton().IsUseGamePad())
        {
            ChangeStateTo(EFsmState.Attack);
            return;
        }
        if (m_actorAction.Update())
        {
            if (m_actorAction.IsFinishedSuccess())
                ChangeStateTo(EFsmState.Attack);
            else
                ChangeStateTo(EFsmState.Attack);
        }
    }
    /// <summary>
    /// The action is released here, so every route out of MoveToTarget discards it.
    /// </summary>
    public virtual void MoveToTarget_Exit()
    {
        m_actorAction.Exit();
        m_actorAction = null;
    }
    /// <summary>
    /// A begin clip plays before the main clip, and animation-driven skills also queue their end
    /// clip. Stamina is spent on entry, the self impulse is mirrored by facing, and the first
    /// damage info is generated at once.
    /// </summary>
    public virtual void Attack_Enter()
    {
        m_attackTimer = 0;
        m_multiAttakTimer = 0;
        Skill skill = m_skillList[m_currentSkill];
        if (skill.beginAnimationType != EAnimationType.Invalid)
        {
            m_animation.Play(AnimationType.Get(skill.beginAnimationType));
            m_animation.PlayQueued(AnimationType.Get(skill.animationType));
        }
        else
            m_animation.Play(AnimationType.Get(skill.animationType));
        if (skill.durationAsAnimation && skill.endAnimationType != EAnimationType.Invalid)
            m_animation.PlayQueued(AnimationType.Get(skill.endAnimationType));
        m_stamina -= skill.stamina;
        m_physics.SetSpeedX(0);
        m_physics.AddImpulse(new Vector3(skill.selfImpulse.x * m_physics.GetDirectionX(), skill.selfImpulse.y, skill.selfImpulse.z));
        m_invincible = skill.invincible;
        GenerateDamageInfo();
        m_playedAttackEndAnimation = false;
    }

        
    /// <summary>
    /// Animation-driven skills end when every queued clip has stopped. Timed skills count up to
    /// GetDuration, then play their end clip once and wait for it, or go to Idle straight away if
    /// they have none.
    /// </summary>
    public virtual void Attack_Update()
    {
        Skill skill = m_skillList[m_currentSkill];

        if (skill.durationAsAnimation)
        {
            if (m_animation.isPlaying)
            { 
                return;
            }
            ChangeStateTo(EFsmState.Idle);
            return;
        }
        else 
        {
            m_attackTimer += Time.deltaTime;
        }

         if (m_attackTimer >= skill.GetDuration())
         {
             if (skill.endAnimationType != EAnimationType.Invalid)
             {
                 if (!m_playedAttackEndAnimation)
                 {

                     m_playedAttackEndAnimation = true;
                     m_animation.Play(AnimationType.Get(skill.endAnimationType));
                 }
                 else if (m_animation.isPlaying)
                 {
                    return;
                 }
                 else
                 {
                       ChangeStateTo(EFsmState.Idle);
                       return;
                 }
             }
             else
             {
                  ChangeStateTo(EFsmState.Idle);
                 return;
             }
         }
            
        // Multi-hit skills produce extra damage every hurtDeltaTime: with 0.2, one new damage info
        // arrives about every 0.2 s, on top of the one from Attack_Enter.
        if (skill.multiTimeHurt) 
        {
            m_multiAttakTimer += Time.deltaTime;
            if (m_multiAttakTimer >= skill.hurtDeltaTime)
            {
                m_multiAttakTimer = 0;
                GenerateDamageInfo();
            }
        }
        // m_attackMoveable from the base decides whether the actor can be steered during the
        // attack or is held still.
        if (m_attackMoveable)
            UpdateMove();
        else
            m_physics.SetSpeedX(0);
    }
    public virtual void Attack_Exit()
    {
        // Stopping here drops any queued clips, and invincibility granted by the skill ends with
        // the state.
        m_animation.Stop();
        m_invincible = false;
    }
    /// <summary>
    /// The actor is snapped onto the ladder's x with gravity off. A left-facing actor turns 180
    /// degrees, and Climb_Exit reverses that using the same stored direction.
    /// </summary>
    public virtual void Climb_Enter()
    {
        m_physics.SetPositionX(m_ladderTriggerPosition.x);
        m_physics.SetSpeedX(0);
        m_physics.SetImpulse(Vector3.zero);
        m_physics.m_enableGravity = false;

        m_climbDirection = (int)m_physics.GetDirectionX();
        if (m_climbDirection == -1)
        {
            transform.Rotate(Vector3.up * 180);
        }
        m_animation.Play(AnimationType.Get(EAnimationType.Climb));
        // FixedUpdate applies this Z offset. With neither climb input held, the initial vertical
        // speed is left as it was.
        m_fixedZAxisValue = m_climbOffsetZ;
        if (IsTriggerClimbUp())
            m_physics.SetSpeedY(m_climpSpeed);
        else if (IsTriggerClimbDown())
            m_physics.SetSpeedY(-m_climpSpeed);
    }
    /// <summary>
    /// Moving up inside the top trigger snaps y to the trigger and ends the climb; moving down or
    /// standing still inside the bottom trigger also ends it. With no climb input held, the last
    /// vertical speed is kept.
    /// </summary>
    public virtual void Climb_Update()
    {
        m_physics.SetPositionX(m_ladderTriggerPosition.x);
        if (!(m_physics.GetSpeedY() <= 0))
        {
           if (m_enterLadderUpTrigger)
            {
                m_physics.SetPositionY(m_ladderTriggerPosition.y);
                ChangeStateTo(EFsmState.Idle);
            }
        }
        else
        if (m_enterLadderDownTrigger)
        {
            ChangeStateTo(EFsmState.Idle);
        }
        if (IsTriggerClimbUp())
            m_physics.SetSpeedY(m_climpSpeed);
        else if (IsTriggerClimbDown())
            m_physics.SetSpeedY(-m_climpSpeed);


    }
    /// <summary>
    /// Undoes every change made by Climb_Enter: gravity, rotation, Z offset and vertical speed.
    /// Then the bind pose is restored after the climb clip stops.
    /// </summary>
    public virtual void Climb_Exit()
    {
        m_physics.SetPositionX(m_ladderTriggerPosition.x);
        m_physics.m_enableGravity = true;
        
        if (m_climbDirection == -1)
        {
            transform.Rotate(Vector3.up * 180);
        }
	    m_fixedZAxisValue = 0;
        m_animation.Stop();
        m_physics.SetSpeedY(0);
		SkinnedMeshRenderer skin = m_renderObj.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer; 
        var bones  =  skin.bones;
        SetBindPose(bones);
    }
    public virtual void SpecialAttack_Enter()
    {

    }
    public virtual void SpecialAttack_Update()
    {

    }
    public virtual void SpecialAttack_Exit()
    {

    }
    /// <summary>
    /// The death clip plays at 40% speed, and collisions are disabled so a dead actor is neither
    /// hit nor blocks anything. Death_Exit sets the speed back to 1.
    /// </summary>
    public virtual void Death_Enter()
    {
        EnableCurrentSkillBounding(false);
        m_animation[AnimationType.Get(EAnimationType.Death)].speed *= 0.4f; 
        m_animation.Play(AnimationType.Get(EAnimationType.Death));
        m_physics.SetSpeedX(0);
        m_physics.SetSpeedY(0);
        m_invincible = true;
        m_layDownTimer = m_layDownTime;
        if (m_physics != null)
            m_physics.DetectCollisions(false);
        PlaySound(0, (int)ActorSounds.Death, false);
    }
    public virtual void Death_Update()
    {
    }
    public virtual void Death_Exit()
    {
        // Speed is set to 1 directly rather than divided, so repeated deaths cannot shrink it.
        m_animation[AnimationType.Get(EAnimationType.Death)].speed = 1;
        m_invincible = false;
        m_renderer.enabled = true;
        if (m_physics != null)
            m_physics.DetectCollisions(true);
    }
    public virtual void FallDown_Enter()
    {
        // Invincible with collisions off while knocked down; m_layDownTimer adds a delay after the
        // clip ends.
        EnableLastSkillBounding(false);

        m_invincible = true;
        m_animation.Play(AnimationType.Get(EAnimationType.FallDown));
        m_physics.SetSpeedX(0);
        m_physics.SetSpeedY(0);
        if (m_physics != null)
            m_physics.DetectCollisions(false);
        m_layDownTimer = m_layDownTime;
        PlaySound(1, (int)ActorSounds.Death, false);
        PlaySound(0, (int)ActorSounds.Hurt, false);

    }
    /// <summary>
    /// Gets up only after three things, in order: the clip has finished, m_layDownTime has passed,
    /// and the actor is grounded.
    /// </summary>
    public virtual void FallDown_Update()
    {
        if (m_animation.isPlaying)
            return;
        m_layDownTimer -= Time.deltaTime;
        if (m_layDownTimer > 0)
            return;
        if (!m_physics.IsGrounded())
            return;
        ChangeStateTo(EFsmState.GetUp);
    }
    public virtual void FallDown_Exit()
    {
        if (m_physics != null)
            m_physics.DetectCollisions(true);
        m_invincible = false;
        // Stun is refilled from actor info, so another knockdown needs it to be used up again.
        m_stun = GetActorInfo().stun;
    }
    /// <summary>
    /// Plays the FallDown clip backwards by negating its speed and starting at its end.
    /// </summary>
    public virtual void GetUp_Enter()
    {
        m_invincible = true;
        if (m_physics != null)
            m_physics.DetectCollisions(false);
        m_animation[AnimationType.Get(EAnimationType.FallDown)].speed *= -1;
        m_animation[AnimationType.Get(EAnimationType.FallDown)].time =m_animation[AnimationType.Get(EAnimationType.FallDown)].length;
        m_animation.Play(AnimationType.Get(EAnimationType.FallDown));
    }
    public virtual void GetUp_Update()
    {
        if (m_animation.isPlaying)
            return;
        ChangeStateTo(EFsmState.Idle);
    }
    public virtual void GetUp_Exit()
    {
        m_invincible = false;
        if (m_physics != null)
            m_physics.DetectCollisions(true);
        // Time and speed are set to fixed values rather than negated back, so the next knockdown
        // plays forwards from the start.
        m_animation[AnimationType.Get(EAnimationType.FallDown)].time = 0;
        m_animation[AnimationType.Get(EAnimationType.FallDown)].speed = 1;
		SkinnedMeshRenderer skin = m_renderObj.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer; 
        var bones  =  skin.bones;
        SetBindPose(bones);
    }

    //----------------------------------------------------------------
    // Physics callback.
    //----------------------------------------------------------------
    public virtual void OnControllerColliderHit (ControllerColliderHit hit)
    {
        // CharacterController callback. It pushes only objects tagged PushableGpe that have a
        // non-kinematic rigidbody on one of m_pushLayers, and ignores contacts from above, where
        // moveDirection.y is below -0.3.
        if (hit.collider.gameObject.tag != "PushableGpe")
            return;
        Rigidbody body = hit.collider.attachedRigidbody;
        if (body == null || body.isKinematic)
            return;
        // Builds a one-bit mask from the layer index; layer 8 becomes 256.
        int bodyLayerMask = 1 << (body.gameObject.layer & 31);
        if ((bodyLayerMask & m_pushLayers.value) == 0)
            return;
        if (hit.moveDirection.y < -0.3f) 
            return;
        Vector3 pushDir = new Vector3(hit.moveDirection.x,0,0);
        float pushPower = m_pushPower * m_physics.GetSpeedX();
        // Replaces the whole velocity with a horizontal one, clearing the body's vertical
        // velocity. A push power of 0.5, a speed of 4 and moveDirection.x of 1 give (2, 0, 0).
        body.velocity = pushDir * pushPower;

    }
    //----------------------------------------------------------------
    // Ladder trigger. It should be better if we have single class named gimmick.
    //----------------------------------------------------------------
    public virtual void OnTriggerEnter(Collider collision)
    {
        // Both ladder triggers write the same position, so the last one entered provides the
        // ladder x and the top snap height.
        GameObject other = collision.gameObject;
        string tag = other.tag;
        if (tag == "PushableGpe")
        {
            m_canPushBox = true;
        }
        else if (tag == "LadderUp")
        {
            m_enterLadderUpTrigger = true;
            m_ladderTriggerPosition = other.transform.position;
        }
        else if (tag == "LadderDown")
        {
            m_enterLadderDownTrigger = true;
            m_ladderTriggerPosition = other.transform.position;
        }
        else if (tag == "MovingPlatform")
        {
            m_onMovingPlatform = true;
        }
        else
        {

        }
    }
    public virtual void OnTriggerStay(Collider collision)
    {
        GameObject other = collision.gameObject;
        string tag = other.tag;
        if (tag == "DeathTrigger")
        {
            // Trap damage applies only while falling or when the previous state was Fall, for
            // example right after landing.
            if (IsInState(EFsmState.Fall) || GetPreState().m_name == EFsmState.Fall)
                TrapDamage();
        }
        else if (tag == "MovingPlatform")
        {
            m_onMovingPlatform = true;
        }
        else
        {
        }
    }
    /// <summary>
    /// Clears the flags only; m_ladderTriggerPosition keeps the last ladder's position.
    /// </summary>
    public virtual void OnTriggerExit(Collider collision)
    {
        GameObject other = collision.gameObject;
        string tag = other.tag;
        if (tag == "PushableGpe")
        {
            m_canPushBox = false;
        }
        else if (tag == "LadderUp")
            m_enterLadderUpTrigger = false;
        else if (tag == "LadderDown")
            m_enterLadderDownTrigger = false;
        else if (tag == "MovingPlatform")
        {
            m_onMovingPlatform = false;
        }
        else
        {
        }
    }
    //---------------------------------------------------------------
    public virtual void firsteTime()
    {
        // One-way switch: once cleared, the shared flag stays false for every instance.
        if (m_firsteTimeForGame)
            m_firsteTimeForGame = false;
    }
    /// <summary>
    /// Reads a Unity input axis by name; true when its value is below -0.5.
    /// </summary>
    public virtual bool GetInputJoystickNameNegative(string name, float buffer)
    {
        if (Input.GetAxis(name) < (0 - 0.5))
            return true;
        else
        {
            return false;
        }
    }
    public virtual bool GetInputJoystickNamePositive(string name, float buffer)
    {
        // Returns true when the named input axis is above 0.5.
        if (Input.GetAxis(name) > (0 + 0.5))
            return true;
        else
        {
            return false;
        }
    }
    public virtual bool ReturnFirsteTime()
    {
        return m_firsteTimeForGame;
    }
    /// <summary>
    /// Command masks tested with a bitwise AND against InputInfo.m_inputType, except that
    /// Jump_Enter compares JumpAttack with equality. They are static and not readonly, so changing
    /// one affects every check that uses it.
    /// </summary>
    [Serializable]
    public class EInputCommand
    {
        [NonSerialized]
        public static int Jump = 18;
        [NonSerialized]
        public static int Attack = 32864;
        [NonSerialized]
        public static int HeavyAttack = 128;
        
        [NonSerialized]
        public static int JumpAttack = 256;
        [NonSerialized]
        public static int ShoulderAttack = 71680;
    }

}
