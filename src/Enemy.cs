/*
 * Drives a melee enemy through a finite state machine built in Start, covering idle, patrol,
 * chase, prepare, attack, hurt, fall down, get up, stun, death, spawn and move away. Trigger
 * colliders fill m_targetList with opposing-camp actors, and most states read the first entry of
 * that list. A skill is picked by weight each time Idle is left, and MoveToTarget and Attack both
 * use that pick. ApplyDamage sends the machine into Hurt, FallDown or Death. When a scene object
 * named Boss_Level_6 exists, falling down refills the stats and counts down a fixed-step timer
 * before the enemy attacks again. Death drops pooled loot and flickers the renderer before the
 * object destroys itself.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class Enemy : AiActor
{
    public EnemyInfo m_actorInfo;


    //ai
    public float m_idleTime = 5f ;
    public float m_layDownTime = 0.5f;
    float m_currentStunTime = 1.5f;
    public float m_prepareTime = 2f;
    public float m_rotateMax = 40f;
    public float m_rotateMin = 15f;
    float m_rotateRandom;
    public float m_deathLayDownTime = 3.0f;
    float m_deathLayDownTimer;
    public float m_deathFlickeringTime = 1.0f;
    float m_deathFlickeringDeltaTimer;



    /// <summary>
    /// When true, ApplyDamage stops entering Hurt once m_currentHurtCount exceeds m_maxHurtCount.
    /// Hurt_Enter raises the count, and a finished attack resets it to 0.
    /// </summary>
    public bool m_useCounterattack = false;
    public int m_maxHurtCount = 10000;
    protected int m_currentHurtCount;
    float m_multiAttakTimer;
    float m_attackTimer;
    protected float m_timer;
    float m_layDownTimer;
    float m_stunTimer;
    float m_prepareTimer;
    float m_moveAwayTimer;
    public float m_moveAwayTime = 2f;
    public float m_moveAwayProbability = 0.5f;
    /// <summary>
    /// Set by a successful hit and read in Idle_Update to decide on moving away. It is cleared on
    /// leaving Idle and on entering MoveAway or Attack.
    /// </summary>
    bool m_attackSucceed = false ;

    /// <summary>
    /// Guards the one-time appear sound and Spawn state on the first sighting of a target. Reset
    /// clears it.
    /// </summary>
    bool m_appeared = false;

    public Vector3 m_patrolOffsetDistance = new Vector3(10.0f, 0.0f, 0.0f);
    /// <summary>
    /// Either -1 or 1, chosen at random in Start. It is negated after every patrol leg, so
    /// consecutive legs go back and forth.
    /// </summary>
    int m_patrolDirection = 1;
    public int m_patrolCount = 2;
    protected int m_currentPatrolTime;

    bool m_hurtFlag ;


    public bool m_neverLostTarget = false;
    /// <summary>
    /// Zero or negative turns the camera-distance auto destroy off.
    /// </summary>
    public float m_autoDestroyFarDistanceWithCamera = -1;
    public bool m_fallDownAble = true ;


    //Hp bar
    protected HpBar m_hpBar;
    /// <summary>
    /// Actors of another camp that are currently inside this enemy's trigger, in order of entry,
    /// with no duplicates. Index 0 is the one being targeted.
    /// </summary>
    protected UnityScript.Lang.Array m_targetList;
    
    public Enemy()
    {

    }

    //static vars
    [System.NonSerialized]
    public static Vector3 ms_lootsRandomOffset = new Vector3(0.8f, 0.3f, 0.2f);//0.8 for x ; 0.3 for y ; 0.2 for z

    //boss
    int m_bossGetUpCountdown = 310;
    bool m_bossDown = false;
    GameObject m_targetBoss;
    
    #region 通用代码
    public override void InitActorInfo()
    {
        base.InitActorInfo();
    }

    public override void Awake()
    {
        base.Awake();

        // Each stat is multiplied by the difficulty factor and truncated, so hp 7 with a factor of
        // 1.5 gives 10.
        m_actorInfo.hp = (int)(m_actorInfo.hp * m_actorInfo.modeFactor[(int)GameManager.Singleton().GetDifficulty()]);
        m_actorInfo.attack = (int)(m_actorInfo.attack * m_actorInfo.modeFactor[(int)GameManager.Singleton().GetDifficulty()]);
        m_actorInfo.stun = (int)(m_actorInfo.stun * m_actorInfo.modeFactor[(int)GameManager.Singleton().GetDifficulty()]);

    }

    public override void Start()
    {
        base.Start();

        // Whether this object is found decides, in ApplyDamage and FallDown_Update, between the
        // normal enemy path and the rebirth path.
        m_targetBoss = GameObject.Find("Boss_Level_6");

        InheritState(EFsmState.Idle, Idle_Enter, Idle_Update, Idle_Exit);
        AddState(new State(EFsmState.Patrol, Patrol_Enter, Patrol_Update, Patrol_Exit));
        AddState(new State(EFsmState.Attack, Attack_Enter, Attack_Update, Attack_Exit));
        AddState(new State(EFsmState.Hurt, Hurt_Enter, Hurt_Update, Hurt_Exit));
        AddState(new State(EFsmState.Death, Death_Enter, Death_Update, Death_Exit));
        AddState(new State(EFsmState.MoveToTarget, MoveToTarget_Enter, MoveToTarget_Update, MoveToTarget_Exit));
        AddState(new State(EFsmState.FallDown, FallDown_Enter, FallDown_Update, FallDown_Exit));
        AddState(new State(EFsmState.GetUp, GetUp_Enter, GetUp_Update, GetUp_Exit));
        InheritState(EFsmState.Stun, Stun_Enter, Stun_Update, Stun_Exit);
        AddState(new State(EFsmState.Prepare, Prepare_Enter, Prepare_Update, Prepare_Exit));
        AddState(new State(EFsmState.MoveAway, MoveAway_Enter, MoveAway_Update, MoveAway_Exit));
        AddState(new State(EFsmState.Spawn, Spawn_Enter, Spawn_Update, Spawn_Exit));
        // The machine starts in Idle only after every state has been registered.
        ChangeStateTo(EFsmState.Idle);

        m_targetList = new UnityScript.Lang.Array();

        m_hpBar = GetComponent(typeof(HpBar)) as HpBar;

        // A seed of 0 is replaced with the startup time in seconds, truncated to an int.
        if (Random.seed == 0)
            Random.seed = (int)Time.realtimeSinceStartup;

        m_patrolDirection = Random.Range(0.0f, 1.0f) <= 0.5f ? -1 : 1;
    }

    public override void Update()
    {
        base.Update();

        // While the game is paused, auto destroy is skipped, though base.Update has already run.
        if (SceneManager.Singleton().IsGamePaused())
            return;

        UpdateAutoDestroy();
    }


    public virtual void FixedUpdate()
    {


        // Because the int cast truncates, each fixed step with a deltaTime under 1 lowers the
        // countdown by exactly 1. For example, 310 - 0.02 gives 309, so about 310 steps pass
        // before the boss rises.
        if (m_bossDown)
            m_bossGetUpCountdown = (int)(m_bossGetUpCountdown - Time.deltaTime);

    }

    public virtual void UpdateAutoDestroy()
    {
        if (m_autoDestroyFarDistanceWithCamera <= 0)
            return;

        // For example, with a limit of 20, a camera 25 units away destroys the enemy, while a
        // camera 20 units away does not.
        if (m_autoDestroyFarDistanceWithCamera >= Vector3.Distance(m_physics.GetPosition(), SceneManager.Singleton().GetMainCamera().transform.position))
            return;

        DestorySelf();
    }

    public override bool OnTriggerAttacked(Collision collision)
    {
        bool parentValue = base.OnTriggerAttacked(collision);
        if (parentValue)
        {
            // Lets Idle_Update decide whether to retreat after this hit.
            m_attackSucceed = true;
        }

        return parentValue;
    }

    public override ActorInfo GetActorInfo() { return m_actorInfo; }
    /// <summary>
    /// Virtual, so a subclass can replace the base damage step that ApplyDamage runs before
    /// choosing a state.
    /// </summary>
    public virtual bool ParentApplyDamage(DamageInfo damageInfo)
    {
        return base.ApplyDamage(damageInfo);
    }

    public override bool ApplyDamage(DamageInfo damageInfo)
    {
        if(ParentApplyDamage(damageInfo))
        {
            
            if( IsDead() )
            {

                // In the final-war setup, a dead boss either falls down to revive, consuming the
                // rebirth, or goes back to Idle on the first playthrough. Without the boss object,
                // the state is left unchanged here.
                if (FindTheFinalWar.Singleton().control() != null)
                {
                    if (m_targetBoss)
                    {
                        if (BossRebirth.Singleton().Return_ControlRebirth() == true)
                        {
                            ChangeStateTo(EFsmState.FallDown);
                            BossRebirth.Singleton().Close_Rebirth();
                        }
                        else
                        {
                            if(!BossRebirth.Singleton().Return_ControlRebirth() && TheFinalWar_2.Singleton().firstTimeForGame())
                                 ChangeStateTo(EFsmState.Idle);
                        }
                    }
                }
                else
                    ChangeStateTo( EFsmState.Death ) ;
            }
            else
            {
                // A stunned enemy keeps its Stun state even when hit.
                if( !IsInState( EFsmState.Stun ) )
                {
                    // Once the stun value has been depleted, the hit knocks the enemy down instead
                    // of playing the hurt reaction.
                    if( m_stun <= 0 && m_fallDownAble)
                    {
                        ChangeStateTo( EFsmState.FallDown ) ;
                    }
                    else
                    {
                        // When counterattack is on and the hurt count is over the limit, the
                        // current state is kept, so the enemy is not interrupted.
                        if(m_useCounterattack && m_currentHurtCount > m_maxHurtCount)
                        {
                        }
                        else ChangeStateTo( EFsmState.Hurt ) ;
                    }
                }
            }

            // The bar is shown after every applied hit, including a fatal one.
            if(m_hpBar != null)
                m_hpBar.DisplayHpBar();

            return true ;
        }

        return false ;
    }

    public override void ForceDeath()
    {
        base.ForceDeath();

        // The check avoids restarting the death sequence, which would drop loot a second time.
        if( !IsInState(EFsmState.Death) )
            ChangeStateTo(EFsmState.Death);
    }

    /// <summary>
    /// Picks a skill by roulette over the probability weights. With weights 1 and 3 the total is 4,
    /// and a draw of 2.5 passes the cumulative 1 and stops at 4, giving index 1. With all weights
    /// at 0, the draw is 0 and index 0 is chosen. An empty list leaves m_currentSkill unchanged.
    /// </summary>
    public virtual void RandomGenerateCurrentSkill()
    {
        float allProbility = 0 ;
        float currentProbility = 0 ;

        for( int i = 0 ; i < m_skillList.Length;i++)
            allProbility += m_skillList[i].probability;

        allProbility = Random.Range(0,allProbility);

        for( int i = 0 ; i < m_skillList.Length;i++)
        {
            currentProbility += m_skillList[i].probability;
            if(allProbility <= currentProbility)
            {
                m_currentSkill = i ;
                break ;
            }
        }
    
    }

    public override void SetStunTime(float stunTime)
    {
        // The value is stored for the next Stun_Enter and does not change a stun already running.
        m_currentStunTime = stunTime ;
    }

    #endregion
    #region AI代码
    //*********************************Idle***************************************//
    public override void Idle_Enter()
    {
        EnableCurrentSkillBounding(false);

        m_animation.CrossFade(AnimationType.Get(EAnimationType.Idle), 0.2f);
        m_physics.SetSpeedX(0);
        // m_timer counts up to m_idleTime before a patrol begins.
        m_timer = 0;
    }

    public override void Idle_Update()
    {
        // The roll happens again each frame while m_attackSucceed stays set. After a failed roll,
        // the else branch may still leave for MoveToTarget in the same frame, and Idle_Exit then
        // clears the flag.
        if (m_attackSucceed && Random.Range(0.0f, 1.0f) <= m_moveAwayProbability)
        {
            ChangeStateTo(EFsmState.MoveAway);
        }
        else
        {
            if (m_targetList.length > 0)
            {
                // Dead targets are dropped from the front one per frame until a live one or an
                // empty list remains.
                if (!(m_targetList[0] as Actor).IsDead())
                {
                    ChangeStateTo(EFsmState.MoveToTarget);
                    return;
                }
                else m_targetList.RemoveAt(0);
            }

            if (m_timer >= m_idleTime)
            {
                m_timer = 0;
                // The timer is reset even when no patrol starts, so the next check comes after
                // another full m_idleTime.
                if (IsVisible() && m_patrolCount > 0)
                {
                    m_currentPatrolTime = m_patrolCount;
                    ChangeStateTo(EFsmState.Patrol);
                }
            }
            else m_timer += Time.deltaTime;

        }
    }
    public override void Idle_Exit()
    {
        m_attackSucceed = false;
        // The skill is chosen here so that MoveToTarget can use its attack range as the stopping
        // distance.
        RandomGenerateCurrentSkill();
    }

    //*****************************Spawn**************************************//
    public virtual void Spawn_Enter()
    {
        m_animation.CrossFade(AnimationType.Get(EAnimationType.Spawn), 0.1f);

        if (m_spawnEffect != null)
            m_spawnEffect.SetActiveRecursively(true);

        // The enemy turns toward the first target so the spawn animation faces it.
        if (m_targetList.length > 0)
        {
            if (IsOnLeftSide((m_targetList[0] as Actor).gameObject))
                m_physics.SetDirectionX(-1);
            else m_physics.SetDirectionX(1);
        }
    }
    public virtual void Spawn_Update()
    {
        if (!m_animation.isPlaying)
        {
            ChangeStateTo(EFsmState.Idle);
        }
    }
    public virtual void Spawn_Exit()
    {
        if (m_spawnEffect != null)
            m_spawnEffect.SetActiveRecursively(false);
    }

    //*****************************MoveAway**************************************//

    public virtual void MoveAway_Enter()
    {
        m_attackSucceed = false;

        m_moveAwayTimer = m_moveAwayTime;
        m_animation.CrossFade(AnimationType.Get(EAnimationType.Walk), 0.2f);

        if (m_targetList.length != 0)
        {
            if (IsOnLeftSide((m_targetList[0] as Actor).gameObject))
                m_physics.SetDirectionX(1);
            else m_physics.SetDirectionX(-1);
        }
        else m_physics.SetDirectionX(- m_physics.GetDirectionX());

        Vector3 position = transform.position ;
        // A target 10000 units away is effectively never reached, so the retreat normally ends
        // when m_moveAwayTimer runs out.
        position.x += m_physics.GetDirectionX() * 10000;//往左边或者右边跑

        m_actorAction = new MoveActorAction(this, position, m_physicsInfo.m_walkSpeed , 0.0f , true);//最后一个参数表示是不是启用碰撞
        m_actorAction.Enter();
    }

    public virtual void MoveAway_Update()
    {
        m_moveAwayTimer -= Time.deltaTime ;
        // The move ends when the action reports it is done or the timer runs out, whichever comes
        // first.
        if (m_actorAction.Update() || m_moveAwayTimer <= 0)
            ChangeStateTo(EFsmState.Idle);
    }

    public virtual void MoveAway_Exit()
    {
        m_actorAction.Exit();
        m_actorAction = null;
    }

    //*****************************Patrol**************************************//

    public virtual void Patrol_Enter()
    {

        m_animation.Play(AnimationType.Get(EAnimationType.Walk));

        // Each leg targets the current position plus the offset times the direction. With an
        // offset of (10,0,0) and 2 patrols, one leg goes 10 units one way and the next comes back.
        m_actorAction = new MoveActorAction(this, m_physics.GetPosition() + m_patrolOffsetDistance * m_patrolDirection, m_physicsInfo.m_walkSpeed, m_physicsInfo.m_walkSpeed * Time.deltaTime, true);

        m_patrolDirection = -m_patrolDirection;
        --m_currentPatrolTime;

        m_actorAction.Enter();

    }

    public virtual void Patrol_Update()
    {
        if (m_targetList.length > 0)
            ChangeStateTo(EFsmState.MoveToTarget);
        else
            if (m_actorAction.Update())
            {
                // Changing to Patrol again starts the next leg with the flipped direction and the
                // lowered count.
                if (m_currentPatrolTime > 0)
                    ChangeStateTo(EFsmState.Patrol);
                else
                    ChangeStateTo(EFsmState.Idle);
            }

    }

    public virtual void Patrol_Exit()
    {

        m_actorAction.Exit();
        m_actorAction = null;
    }

    //*******************************MoveToTarget************************************//

    public virtual void MoveToTarget_Enter()
    {
        m_animation.Play(AnimationType.Get(EAnimationType.Walk));
        // The stopping distance is half the target's x scale plus the skill range, minus up to
        // 0.5. For example, a scale of 1, a range of 1.5 and a draw of 0.2 give 0.5 + 1.5 - 0.2 =
        // 1.8.
        m_actorAction = new MoveActorAction(this, m_targetList[0] as Actor, m_physicsInfo.m_walkSpeed
                                                        , (m_targetList[0] as Actor).GetActorInfo().scale.x / 2 + m_skillList[m_currentSkill].attackRange - Random.Range(0.0f, 0.5f), true);//这里想让敌人有一定停顿后开始攻击，更趋向于人性化
        m_actorAction.Enter();
    }

    public virtual void MoveToTarget_Update()
    {
        if (m_targetList.length == 0)
        {
            ChangeStateTo(EFsmState.Idle);
            return;
        }

        if (m_actorAction.Update())
        {
            // An action that ends without success sends the enemy into MoveAway instead of an
            // attack.
            if (m_actorAction.IsFinishedSuccess())
                ChangeStateTo(EFsmState.Prepare);
            else ChangeStateTo(EFsmState.MoveAway);
        }
    }

    public virtual void MoveToTarget_Exit()
    {
        m_actorAction.Exit();
        m_actorAction = null;
    }

    //*********************************Prepare***************************************//
    public virtual void Prepare_Enter()
    {
        m_animation.CrossFade(AnimationType.Get(EAnimationType.Idle), 0.2f);
        m_physics.SetSpeedX(0);

        //喘气声音
        m_prepareTimer  = m_prepareTime;
        if (HaveSound(0, 1) && Random.Range(0.0f, 1.0f) < 0.2f)
        {
            PlaySound(0, 1, false);
        }
    }
    public virtual void Prepare_Update()
    {
    
        m_prepareTimer -= Time.deltaTime;
        // After m_prepareTime seconds of standing still, the enemy attacks.
        if (m_prepareTimer <= 0)
            ChangeStateTo(EFsmState.Attack);
    }
    public virtual void Prepare_Exit()
    {
    
    }

    //*********************************Attack***************************************//
    public virtual void Attack_Enter()
    {
        m_attackSucceed = false;

        m_attackTimer = 0;
        m_multiAttakTimer = 0;

        if (m_targetList.length > 0 && m_targetList[0] != null)
        {
            if (IsOnLeftSide((m_targetList[0] as Actor).gameObject))
                m_physics.SetDirectionX(-1);
            else m_physics.SetDirectionX(1);
        }
        else
        {
            // Losing the target before the swing returns the enemy to Idle without playing the
            // skill.
            ChangeStateTo(EFsmState.Idle);
            return;
        }

        //普通攻击
            Skill currentSkill = m_skillList[m_currentSkill];


        m_animation.Play(AnimationType.Get(currentSkill.animationType));
        m_physics.SetSpeedX(0);
        // The impulse's x component is mirrored by facing. A selfImpulse of (3,1,0) while facing
        // -1 pushes (-3,1,0).
        m_physics.AddImpulse(new Vector3(currentSkill.selfImpulse.x * m_physics.GetDirectionX(), currentSkill.selfImpulse.y, currentSkill.selfImpulse.z));
        m_invincible = currentSkill.invincible;
        GenerateDamageInfo();

    }

    public virtual void Attack_Update()
    {
        Skill currentSkill = m_skillList[m_currentSkill];
        if (currentSkill.durationAsAnimation)
        {
            if (!m_animation.isPlaying)
            {
                // A completed attack resets the hurt count that counterattack logic compares with
                // m_maxHurtCount.
                m_currentHurtCount = 0 ;
                ChangeStateTo(EFsmState.Idle);
                return;
            }
        }
        else
        {
            m_attackTimer += Time.deltaTime;
            if (m_attackTimer >= currentSkill.duration)
            {
                m_currentHurtCount = 0; 
                ChangeStateTo(EFsmState.Idle);
                return;
            }
        }


        if (currentSkill.multiTimeHurt)
        {
            m_multiAttakTimer += Time.deltaTime;
            // Multi-hit skills regenerate damage info every hurtDeltaTime seconds until the attack
            // ends.
            if (m_multiAttakTimer >= currentSkill.hurtDeltaTime)
            {
                m_multiAttakTimer = 0;
                GenerateDamageInfo();
            }
        }
    }

    public virtual void Attack_Exit()
    {
        EnableCurrentSkillBounding(false);
        EnableCurrentSkillEffect(false);
        m_invincible = false;
    }


    //*********************************Hurt***************************************//
    public virtual void Hurt_Enter()
    {
        m_hurtFlag = false;
        m_animation.Stop();
        
        // The hurt animation starts after a random delay between 0 and m_hurtRandomWaitTime
        // seconds.
        m_waitTime =  Random.Range(0.0f, m_hurtRandomWaitTime);
        m_waitTimer = 0 ;

        //受伤声音01
        if (HaveSound(0, 5))
        {
            PlaySound(0, 5, false);
        }
        m_hurtFlag = true;
        // Each hurt raises the count checked by ApplyDamage and by Boss3's skill choice.
        m_currentHurtCount++;
        

    }

    float m_hurtRandomWaitTime = 0.1f;
    float m_waitTime ;
    float m_waitTimer;

    public virtual void Hurt_Update()
    {
        if (m_waitTimer < m_waitTime)
        {
            m_waitTimer += Time.deltaTime;

            if (m_waitTimer >= m_waitTime)
                m_animation.Play(AnimationType.Get(EAnimationType.Hurt));
        }
       
        // With a delay of exactly 0, the first branch never runs. The animation was already
        // stopped on entering, so the enemy returns to Idle on the first update.
        if (m_waitTimer >= m_waitTime && !m_animation.isPlaying)
            ChangeStateTo(EFsmState.Idle);
    }

    public virtual void Hurt_Exit() { }

    //****************************FallDown***********************************//
    public virtual void FallDown_Enter()
    {
        // The enemy cannot be hit and has collisions turned off for as long as it lies down.
        m_invincible = true;
        m_animation.Stop();
        m_animation.Play(AnimationType.Get(EAnimationType.FallDown));
        m_physics.SetSpeedX(0);
        m_layDownTimer = m_layDownTime;
        if (m_physics != null) m_physics.DetectCollisions(false);

        //倒地声音
        if (HaveSound(0, 4))
            PlaySound(0, 4, false);
    }

    public virtual void FallDown_Update()
    {
        if (!m_animation.isPlaying)
        {
            // Without the named boss object, normal enemies get up after the lay down time.
            // Otherwise the boss waits on m_bossGetUpCountdown, then reapplies difficulty
            // scaling to its refilled stats and attacks.
            if (m_targetBoss == null)
            {
                m_layDownTimer -= Time.deltaTime;
                if (m_layDownTimer <= 0.0f)
                    ChangeStateTo(EFsmState.GetUp);
            }
            else
            {
                // Setting this flag makes FixedUpdate start counting m_bossGetUpCountdown down.
                m_bossDown = true;
                // This runs on every frame that the boss lies down, so its stats keep being reset
                // to the fixed values.
                UseHealthPot();
                if (m_bossGetUpCountdown <= 0)
                {
                    // Scaling is applied to the fixed refill values, so an hp of 20000 with a
                    // factor of 1.5 becomes 30000.
                    m_actorInfo.hp = (int)(m_actorInfo.hp * m_actorInfo.modeFactor[(int)GameManager.Singleton().GetDifficulty()]);
                    m_actorInfo.attack = (int)(m_actorInfo.attack * m_actorInfo.modeFactor[(int)GameManager.Singleton().GetDifficulty()]);
                    m_actorInfo.stun = (int)(m_actorInfo.stun * m_actorInfo.modeFactor[(int)GameManager.Singleton().GetDifficulty()]);
                    BossRebirth.Singleton().showTheFire();
                    ChangeStateTo(EFsmState.Attack);
                    m_bossDown = false;
                }
            }
        }
    }
    /// <summary>
    /// Sets hp, attack and defence to fixed values rather than adding to the current ones.
    /// </summary>
    public virtual void UseHealthPot()
    {
        m_actorInfo.hp = 20000;
        m_actorInfo.attack = 30000;
        m_actorInfo.defence = 1000;
    }

    public virtual void FallDown_Exit()
    {
        if (m_physics != null) m_physics.DetectCollisions(true);
        m_invincible = false;
        // Refilling stun means the enemy has to be worn down again before the next knockdown.
        m_stun = GetActorInfo().stun;
    }


    //******************************GetUp*****************************//
    public virtual void GetUp_Enter()
    {
        m_animation.Play(AnimationType.Get(EAnimationType.GetUp));
    }

    public virtual void GetUp_Update()
    {
        if (!m_animation.isPlaying)
        {
            ChangeStateTo(EFsmState.Idle);
        }
    }

    public virtual void GetUp_Exit() { }

    //***********************************Stun**************************************//

    public override void Stun_Enter()
    {
        // Without a stun clip, the stun is skipped and the enemy goes straight back to idle.
        if (m_animation[AnimationType.Get(EAnimationType.Stun)] == null)
        {
            BackToIdle();
            return;
        }

        if (m_stunEffect)
            m_stunEffect.SetActiveRecursively(true);

        m_animation.Play(AnimationType.Get(EAnimationType.Stun));
        // The duration comes from SetStunTime, or 1.5 seconds if it was never called.
        m_stunTimer = m_currentStunTime; 

    }

    public override void Stun_Update()
    {
        m_stunTimer -= Time.deltaTime;
        if (m_stunTimer <= 0)
            ChangeStateTo(EFsmState.Idle);
    }

    public override void Stun_Exit()
    {
        if (m_stunEffect) 
            m_stunEffect.SetActiveRecursively(false);
    }

    //*********************************Death***************************************//

    public virtual void Death_Enter()
    {
        EnableCurrentSkillBounding(false);

        if (m_animation[AnimationType.Get(EAnimationType.Death)] != null)
            m_animation.Play(AnimationType.Get(EAnimationType.Death));
        else
            if (m_animation[AnimationType.Get(EAnimationType.FallDown)] != null)
            {
                // When there is no death clip, the fall-down clip plays at 40% of its speed.
                // Death_Exit sets that speed back to 1.
                m_animation[AnimationType.Get(EAnimationType.FallDown)].speed = m_animation[AnimationType.Get(EAnimationType.FallDown)].speed * 0.4f;
                m_animation.Play(AnimationType.Get(EAnimationType.FallDown));
            }

        m_physics.SetSpeedX(0);
        m_physics.SetSpeedY(0);
        m_invincible = true;

        m_deathLayDownTimer = m_deathLayDownTime;
        m_deathFlickeringTimer = m_deathFlickeringTime;

        if (m_physics != null)
            m_physics.DetectCollisions(false);

        // The spin rate is a random angle divided by the fall-down clip length, scaled by a random
        // sign and size. An angle of 30 and a clip of 1.5 seconds give up to 20 degrees per
        // second. This reads the fall-down clip even when the death clip is the one playing.
        m_rotateRandom = Random.Range(m_rotateMin, m_rotateMax) / m_animation[AnimationType.Get(EAnimationType.FallDown)].length * Random.Range(-1.0f, 1.0f);

        //死亡声音
        if (HaveSound(0, 3))
            PlaySound(0, 3, false);

        // Loot is dropped once, on entering Death.
        Loot();
    }

    public virtual void Death_Update()
    {
        // The body spins while the animation plays, lies still for m_deathLayDownTime, then
        // flickers before it is destroyed.
        if (!m_animation.isPlaying)
        {
            m_deathLayDownTimer -= Time.deltaTime;
            if (m_renderer != null)
            {
                if (m_deathLayDownTimer <= 0)
                {
                    m_deathFlickeringDeltaTimer -= Time.deltaTime;
                    m_deathFlickeringTimer -= Time.deltaTime;
                    if (m_deathFlickeringDeltaTimer <= 0)
                    {
                        // The renderer is switched on or off each time the interval timer runs
                        // out, which makes the body blink.
                        m_renderer.enabled = !m_renderer.enabled;
                        m_deathFlickeringDeltaTimer = m_deathFlickeringDeltaTime;
                    }
                }
            }

            // Without a renderer, the enemy goes once the lay down time is over.
            if (m_deathFlickeringTimer <= 0 || (m_renderer == null && m_deathLayDownTimer <= 0))
            {
                DestorySelf();
            }
        }
        else
        {
            m_physics.RotateY(m_rotateRandom * Time.deltaTime);
        }
        
    }

    float m_lootsOffsetY = 0.35f;
    public virtual void Loot()
    {
        GamePool pool = null;
        GameObject lootObject = null;
        // The drop point starts 0.35 units above the enemy.
        Vector3 dropPos = transform.position + new Vector3(0.0f, m_lootsOffsetY, 0.0f);

        for (int i = 0; i < m_actorInfo.lootList.Length; i++)
        {
            // Each loot entry gets its own roll. An entry with a drop probability of 0.3 drops in
            // about 30% of deaths.
            if (Random.value > m_actorInfo.lootList[i].dropProbability)
                continue;

            // The number of items dropped for an entry depends on the current difficulty.
            for (int j = 0; j < m_actorInfo.lootList[i].dropCount[(int)GameManager.Singleton().GetDifficulty()]; j++)
            {
                pool = GamePoolManager.GetInstance().GetPool(m_actorInfo.lootList[i].itemType);
                // The offset adds up across items, so each drop lands near the previous one rather
                // than near the start point.
                dropPos += new Vector3(Random.Range(-ms_lootsRandomOffset.x, ms_lootsRandomOffset.x), Random.Range(-ms_lootsRandomOffset.y, ms_lootsRandomOffset.y), Random.Range(-ms_lootsRandomOffset.z, ms_lootsRandomOffset.z));
                lootObject = pool.InitializeObject(dropPos);

                //设置生命周期回调
                ActorBase lootActor = lootObject.GetComponent(typeof(ActorBase)) as ActorBase;
                // The callback ties the loot's lifetime to the pool it came from.
                lootActor.SetLifeControllCallback(new PoolKillCallback(pool));
                PickableElement pickable = lootActor as PickableElement;
                if (pickable != null) pickable.SetPointAndScale(m_actorInfo.lootList[i].eachPoint);


                
            }
        }
    }

    public virtual void Death_Exit()
    {
        if (m_animation[AnimationType.Get(EAnimationType.FallDown)] != null)
            m_animation[AnimationType.Get(EAnimationType.FallDown)].speed = 1.0f;
        m_invincible = false;
        // The renderer is turned back on in case the flicker left it hidden.
        m_renderer.enabled = true;
        if (m_physics != null) m_physics.DetectCollisions(true);

    }

    //*****************************************通用代码点2***************************************//
    public override void Reset()
    {
        base.Reset();
        m_appeared = false ;
        // A fresh empty list drops any targets left from an earlier life, which matters when the
        // object is reused through OnEnable.
        m_targetList = new UnityScript.Lang.Array();
        m_currentHurtCount = 0;

        if (m_physics != null)
        {
            // The rotation and facing are set back to their starting values before the enemy
            // returns to Idle.
            transform.eulerAngles = new Vector3(0, 90, 0);
            m_physics.SetDirection(new Vector3(1, 1, 0));
            m_physics.SetDirectionX(m_initDirectionX);
        }

        ChangeStateTo(EFsmState.Idle);

    }


    public virtual void OnEnable()
    {
        // Re-enabling the object resets it, so a pooled enemy starts its next life clean.
        Reset();

    }
    public virtual void OnTriggerEnter(Collider collision)
    {
        GameObject collideObject = collision.gameObject;
        Actor tempActor = collideObject.GetComponent(typeof(Actor)) as Actor;
        if (tempActor != null && !IsSameCamp(tempActor.GetCamp()))
        {
            // An actor already in the list is not added a second time.
            for (int i = 0; i < m_targetList.length; i++)
                if (m_targetList[i] == tempActor)
                    return;

            m_targetList.Push(tempActor);

            if( !m_appeared )
            {
                m_appeared = true ;

                //出现声音
                if (HaveSound(0, 0))
                    PlaySound(0, 0, false);

                // The Spawn state is used only when a spawn clip exists. Otherwise the current
                // state continues.
                if (m_animation[AnimationType.Get(EAnimationType.Spawn)] != null)
                    ChangeStateTo(EFsmState.Spawn);
                
            }
        }
    }


    public virtual void OnTriggerExit(Collider collision)
    {
        GameObject collideObject = collision.gameObject;
        Actor tempActor = collideObject.GetComponent(typeof(Actor)) as Actor;

        // With m_neverLostTarget set, targets stay in the list after leaving the trigger.
        if (m_neverLostTarget)
            return;

        if (tempActor != null && !IsSameCamp(tempActor.GetCamp()))
        {
            for (int i = 0; i < m_targetList.length; i++)
                if (m_targetList[i] == tempActor)
                {
                    // Only the first match is removed, which is enough because OnTriggerEnter
                    // never adds duplicates.
                    m_targetList.RemoveAt(i);
                    break;
                }
        }
    }


    #endregion
    #region 特殊代码
	public virtual void getTheBoss()
	{
	}
	#endregion
}
