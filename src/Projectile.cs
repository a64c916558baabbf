/*
 * An attack object that manages its own lifetime. It deletes itself after m_lifeTime seconds, when
 * m_dieOnBlock is set and it stops advancing along x, or when it becomes invisible with
 * autoDestroyInvisible set. After a hit that counted, with m_onceAttack set, it calls DestorySelf.
 * Each enable resets its speed and timers and arms the first skill's damage and effect object, and
 * disabling hides that effect again. Delete hands the object to its life-control callback or
 * destroys it.
 */
using UnityEngine;

public class Projectile : Actor
{
    #region variable
    public EnemyInfo m_actorInfo;
    public Vector3 m_offset = new Vector3();
    public bool autoDestroyInvisible = true; // 不可视时自身被销毁
    /// <summary>
    /// A value of zero or below turns the time limit off.
    /// </summary>
    public float m_lifeTime = -1;
    public bool m_onceAttack = true;
    public bool m_dieOnBlock = false;
    public float m_jianqiSpeed;

    private float m_lifeTimer = 0;
    private float m_prePosX;
    /// <summary>
    /// Moving less than 0.05 along x counts as standing still, and more than 0.1 s of that counts
    /// as blocked.
    /// </summary>
    private float m_blockDeviation = 0.05f;
    private float m_blockMaxTime = 0.1f;
    private float m_blockTimer;

    #endregion
    #region implemented method

    public override void Start()
    {
        // The shared hud pool is used only if no pool was assigned.
        if ( m_hudPool == null )
            m_hudPool = GamePoolManager.GetInstance().GetPool( EGamePool.hud );
    }

    public override void Update()
    {
        base.Update();

        if ( m_lifeTime > 0 )
        {
            m_lifeTimer += Time.deltaTime;
            if ( m_lifeTimer >= m_lifeTime )
            {
                Delete();
                // Returning skips the block check on the frame the object is released.
                return;
            }
        }

        if ( m_dieOnBlock && Blocked() )
            Delete();
    }

    public override ActorInfo GetActorInfo()
    {
        return m_actorInfo;
    }

    public override bool OnTriggerAttacked(Collision collision)
    {
        bool bApplyResult = false;

        GameObject go = collision.gameObject;

        // A hit on a proxy collider is resolved to the actor object it stands for.
        if ( (ActorProxy)go.GetComponent( typeof( ActorProxy ) ) != null )
            go = ( (ActorProxy)go.GetComponent( typeof( ActorProxy ) ) ).GetActorObject();

        Actor actor = go.GetComponent( typeof( Actor ) ) as Actor;

        // A target without an Actor still shows a hit effect at the first contact and counts as a
        // hit.
        if ( actor == null )
        {
            Vector3 point = collision.contacts[0].point;
            DisplayHurtHud( point, false );
            bApplyResult = true;
        }

        if ( AttackAble( go ) )
        {

            if ( actor != null )
            {
                // If the target rejects the damage the result is false, so a once-only projectile
                // keeps going.
                if ( actor.ApplyDamage( GetCurrentDamageInfo( go ) ) )
                {
                    Vector3 point = collision.contacts[0].point;
                    DisplayHurtHud( point, actor.IsDead() );
                    DisplayAttackSound();
                    bApplyResult = true;
                }
                else
                    bApplyResult = false;
            }
        }

        // A once-only projectile is removed only by a hit that counted.
        if ( bApplyResult && m_onceAttack )
            DestorySelf();

        return bApplyResult;
    }

    public virtual void OnBecameInvisible()
    {
        if ( autoDestroyInvisible )
            Delete();
    }

    public virtual void Delete()
    {
        if ( m_lifeControllCallback != null )
            m_lifeControllCallback.Call( new object[]{ gameObject } );
        else
            Destroy( gameObject );
    }

    public override void SetFatherRate(float rate)
    {
        base.SetFatherRate(rate);

        // Damage info is rebuilt so the new rate takes effect. Projectiles without skills skip
        // this.
        if ( m_skillList.Length > 0 )
            GenerateDamageInfo();
    }

    public virtual void Attack()
    {
        if ( m_skillList.Length <= 0 )
            return;
        GenerateDamageInfo();
        // A skill index below zero means no effect object is shown.
        if ( m_currentSkill >= 0 && m_skillList[m_currentSkill].effectiveObj != null )
            m_skillList[m_currentSkill].effectiveObj.SetActiveRecursively( true );
    }

    public override void Reset()
    {
        base.Reset();

        m_physics.SetSpeed( Vector3.zero );
        // Speed is zeroed first, so only the x speed remains: walk speed plus m_jianqiSpeed.
        m_physics.SetSpeedX( m_physicsInfo.m_walkSpeed + m_jianqiSpeed);
        m_lifeTimer = 0;
        m_currentSkill = 0;
    }

    public virtual void OnEnable()
    {
        // Reset selects skill 0 before Attack arms its damage and effect, so every reuse starts
        // from the first skill.
        Reset();
        Attack();
        // With the reference x at 0, a projectile starting near x 0 counts as stationary from its
        // first frame.
        m_prePosX = 0;
        m_blockTimer = 0;
    }

    public virtual void SetToOffsetPosition()
    {
        m_physics.Translate( m_offset );
    }

    public virtual void OnDisable()
    {
        if ( m_skillList.Length <= 0 )
            return;
        if ( m_currentSkill >= 0 && m_skillList[m_currentSkill].effectiveObj != null )
            m_skillList[m_currentSkill].effectiveObj.SetActiveRecursively( false );
    }

    public virtual bool Blocked()
    {
        // Only a move beyond the deviation updates the reference x, so slow movement adds up.
        // Example at 60 fps, moving 0.02 a frame: differences of 0.02 and 0.04 add time, the third
        // frame reaches 0.06 and resets the timer, so it is never blocked. Standing still, it is
        // blocked after about seven frames.
        if ( Mathf.Abs( m_prePosX - GetPhysics().GetPosition().x ) < m_blockDeviation )
        {
            m_blockTimer += Time.deltaTime;
            if ( m_blockTimer > m_blockMaxTime )
                return true;
        }
        else
        {
            m_prePosX = GetPhysics().GetPosition().x;
            m_blockTimer = 0;
        }
        return false;
    }
    #endregion
}
