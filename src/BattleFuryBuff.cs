/*
 * Buff that multiplies the owner's attack, max HP and HP by one plus the level's rates on Enter,
 * and divides them back on Exit. It grows the owner's scale over the first 0.8 s and shrinks it
 * over the last 0.8 s of its duration. It also notifies the ControllableActor singleton on both
 * Enter and Exit.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BattleFuryBuff : BuffBase {
    private float m_scaleModifyTime;
    private float m_currentScale;

    public  BattleFuryBuff(Actor owner, BuffInfo info) : base(owner, info){
        m_scaleModifyTime = 800 * 0.001f;
    }

    public override void Enter() {
        m_owner.SetAttack((int)(m_owner.GetAttack() * (1 + m_buffInfo.GetAttackAdditiveRate())));
        m_owner.SetMaxHp((int)(m_owner.GetMaxHp() * (1 + m_buffInfo.GetHpAdditiveRate())));
        m_owner.SetHp((int)(m_owner.GetHp() * (1 + m_buffInfo.GetHpAdditiveRate())));

        ControllableActor.Singleton().xuewuActive();
    }

    public override void Update() {
        base.Update();
        if (!m_owner || IsTimeOver()) {
            BuffOver();
        }
        else if (m_timer <= m_scaleModifyTime) {
            // Ramp-up: at m_timer 0.4 the lerp factor is 0.4 / 0.8 = 0.5, giving half the target
            // scale addition.
            m_owner.SetScaleAddtiveRate(Mathf.Lerp(0, m_owner.GetOriScaleRate() * m_buffInfo.GetScaleRate(), m_timer / m_scaleModifyTime));
        }
        else if (m_buffInfo.GetDuration() - m_timer <= m_scaleModifyTime) {
            // Ramp-down mirrors it: with duration 5 and timer 4.6, 0.4 s remain, so the factor is
            // 0.5.
            m_owner.SetScaleAddtiveRate(Mathf.Lerp(0, m_owner.GetOriScaleRate() * m_buffInfo.GetScaleRate(), (m_buffInfo.GetDuration() - m_timer) / m_scaleModifyTime));
        }
    }

    public override void Exit() {
        if (m_owner) {
            m_owner.SetScaleAddtiveRate(0);
            m_owner.SetAttack((int)(m_owner.GetAttack() / (1 + m_buffInfo.GetAttackAdditiveRate())));
            m_owner.SetMaxHp((int)(m_owner.GetMaxHp() / (1 + m_buffInfo.GetHpAdditiveRate())));
            m_owner.SetHp((int)(m_owner.GetHp() / (1 + m_buffInfo.GetHpAdditiveRate())));
        }

        ControllableActor.Singleton().xuewuActive();
    }
}
