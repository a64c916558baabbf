/*
 * Base for timed buffs: subclasses override Enter, Update and Exit. Each Update advances the timer
 * by frame time, so IsTimeOver can compare it with the level's duration.
 */
using UnityEngine;
using System;

[System.Serializable]
public class BuffBase {
    protected BuffInfo m_buffInfo;

    protected float m_timer;

    protected Actor m_owner;

    public BuffBase() {
    }

    public BuffBase(Actor owner, BuffInfo buffInfo) {
        m_owner = owner;
        m_buffInfo = buffInfo;
        m_timer = 0.0f;
    }

    public virtual void Enter() {
    }

    public virtual void Update() {
        TimerUpdate();
    }

    public virtual void Exit() {
    }

    /// <summary>
    /// Deleting through BuffManager runs Exit first; then the owner is told to remove this buff
    /// type.
    /// </summary>
    public virtual void BuffOver() {
        BuffManager.Singleton().DeleteBuff(this);
        if (m_owner) {
            m_owner.RemoveBuff(m_buffInfo.buffType);
        }
    }

    public virtual void TimerUpdate() {
        m_timer += Time.deltaTime;
    }

    public virtual bool IsTimeOver() {
        if (m_timer < m_buffInfo.GetDuration()) {
            return false;
        }
        else {
            return true;
        }
    }
}
