/*
 * An Enemy that can hang from the ceiling by negating the m_physics gravity and rotating its
 * transform, then drops when targets appear. Start adds Ceiling and Fall states, overrides Patrol,
 * and enters Ceiling when m_spawnMoveOnCeiling is set; Reset does the same after making gravity
 * positive again. The sign of m_physics.m_gravity records whether the spider is on the ceiling.
 * Ceiling_Enter and Fall_Enter flip it only when it has the wrong sign, and Patrol_Update reads it
 * to choose the next state.
 */
using System;
using UnityEngine;

[Serializable]
public class Spider : Enemy
{
    public bool m_spawnMoveOnCeiling = true;

    public override void Start()
    {
        base.Start();

        AddState(new State(EFsmState.Ceiling, new StateCallable(Ceiling_Enter), new StateCallable(Ceiling_Update), new StateCallable(Ceiling_Exit)));
        AddState(new State(EFsmState.Fall, new StateCallable(Fall_Enter), new StateCallable(Fall_Update), new StateCallable(Fall_Exit)));
        InheritState((EFsmState.Patrol), new StateCallable(Patrol_Enter), new StateCallable(Patrol_Update), new StateCallable(Patrol_Exit));

        if (m_spawnMoveOnCeiling)
            ChangeStateTo(EFsmState.Ceiling);
    }

    public override void Reset()
    {
        base.Reset();
        // Positive gravity here lets the following Ceiling_Enter see a value above zero and flip
        // it again.
        if (0 > m_physics.m_gravity)
        {
            m_physics.m_gravity = -m_physics.m_gravity;
        }

        if (m_spawnMoveOnCeiling)
            ChangeStateTo(EFsmState.Ceiling);
    }

    public virtual void Ceiling_Enter()
    {
        if (0 < m_physics.m_gravity)
        {
            m_physics.m_gravity = -m_physics.m_gravity;
            // Fall_Enter applies the same rotation when it restores positive gravity.
            transform.Rotate(new Vector3(180, 180, 0));
        }
        base.Idle_Enter();
    }

    public virtual void Ceiling_Update()
    {
        if (0 < m_targetList.length)
        {
            ChangeStateTo(EFsmState.Fall);
        }
        else
        {
            // Waits m_idleTime seconds, counting with m_timer; after that, either a patrol starts
            // or the wait begins again from zero.
            if (m_idleTime > m_timer)
            {
                m_timer += Time.deltaTime;
                return;
            }
            m_timer = 0f;
            if (this.IsVisible() && 0 < m_patrolCount)
            {
                m_currentPatrolTime = m_patrolCount;
                ChangeStateTo(EFsmState.Patrol);
            }
        }
    }

    public virtual void Ceiling_Exit()
    {
        base.Idle_Exit();
    }



    public virtual void Fall_Enter()
    {
        //旋转相关参数
        if (0 > m_physics.m_gravity)
        {
            m_physics.m_gravity = -m_physics.m_gravity;
            transform.Rotate(new Vector3(180, 180, 0));
        }
    }

    public virtual void Fall_Update()
    {
        if (m_physics.IsGrounded())
        {
            // Reaching ground ends the fall in Idle, with gravity already positive.
            ChangeStateTo(EFsmState.Idle);
        }
    }

    public virtual void Fall_Exit()
    {

    }


    public override void Patrol_Enter()
    {
        base.Patrol_Enter();
    }


    public override void Patrol_Update()
    {
        if (0 < m_targetList.length)
        {
            // A spider on the ceiling must drop through Fall first, while one on the floor goes
            // straight to MoveToTarget.
            if (0 > m_physics.m_gravity)
            {
                ChangeStateTo(EFsmState.Fall);
                return;
            }

            ChangeStateTo(EFsmState.MoveToTarget);
            return;
        }

        // Patrol carries on while m_actorAction.Update() returns false.
        if (!m_actorAction.Update())
        {
            return;
        }

        // While patrol time remains, re-entering Patrol runs its Exit and Enter again; after that,
        // the gravity sign sends the spider to Idle on the floor or back to Ceiling.
        if (0 < m_currentPatrolTime)
        {
            ChangeStateTo(EFsmState.Patrol);
            return;
        }

        if (0 <= m_physics.m_gravity)
        {
            ChangeStateTo(EFsmState.Idle);
            return;
        }

        ChangeStateTo(EFsmState.Ceiling);
    }


    public override void Patrol_Exit()
    {
        base.Patrol_Exit();
    }
}
