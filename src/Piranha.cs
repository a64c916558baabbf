/*
 * An Enemy that supplies its own Idle and FallDown callbacks, reacts to damage with death or a
 * hurt sound, and keeps a countdown timer next to a fireball pool fetched in Start. Idle leaves
 * for Prepare as soon as any target is listed, and FallDown hands straight back to Idle.
 */
using System;
using UnityEngine;

[Serializable]
public class Piranha : Enemy
{
    public float m_fireDeltaTime = 2f;

    private GamePool m_fireballPool;
    private float m_fireballtimer = 0;

    public override void Start()
    {
        base.Start();
        InheritState((EFsmState.Idle), new StateCallable(Idle_Enter), new StateCallable(Idle_Update), new StateCallable(Idle_Exit));
        InheritState((EFsmState.FallDown), new StateCallable(FallDown_Enter), new StateCallable(FallDown_Update), new StateCallable(FallDown_Exit));

        m_fireballPool = GamePoolManager.GetInstance().GetPool(EGamePool.Fireball_1);
    }

    public override void Update()
    {
        base.Update();
        // Counts down only while positive, so it can end slightly below zero and stays there until
        // it is set again.
        if (0 < m_fireballtimer)
            m_fireballtimer -= Time.deltaTime;
    }

    public override bool ApplyDamage(DamageInfo damageInfo)
    {
        if (ParentApplyDamage(damageInfo))
        {
            // Runs only when the inherited damage handling accepted the hit; a hit that is
            // survived plays sound (0, 5) only if HaveSound reports that it exists.
            if (IsDead()) ChangeStateTo(EFsmState.Death);
            else if (HaveSound(0, 5)) PlaySound(0, 5, false);
            if (m_hpBar != null) m_hpBar.DisplayHpBar();
            return true;
        }

        return false;
    }
    //========================================
    //				FSM		
    //========================================	

    public override void Idle_Enter()
    {
        m_animation.CrossFade(AnimationType.Get(EAnimationType.Idle), 0.2f);
    }

    public override void Idle_Update()
    {
        if (0 < m_targetList.length)
        {
            ChangeStateTo(EFsmState.Prepare);
        }
    }

    public override void Idle_Exit()
    {
    }

    public override void FallDown_Enter()
    {

    }

    public override void FallDown_Update()
    {
        // Leaves FallDown on its first update.
        ChangeStateTo(EFsmState.Idle);
    }

    public override void FallDown_Exit()
    {

    }
}
