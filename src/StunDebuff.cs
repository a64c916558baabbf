/*
 * Debuff that stuns an AiActor owner for the level's duration, ending early once the actor leaves
 * the Stun state.
 */
using System;

[System.Serializable]
public class StunDebuff : BuffBase {
    private AiActor m_aiActor;

    public  StunDebuff(Actor owner, BuffInfo info) : base(owner, info){
        // A non-AiActor owner yields null here, so Enter does nothing and the first Update ends
        // the buff.
        m_aiActor = owner as AiActor;
    }

    public override void Enter() {
        if(m_aiActor && m_aiActor.IsStunable()) {
            m_aiActor.SetStunTime(m_buffInfo.GetDuration());
            m_aiActor.Stun();
        }
    }

    public override void Update() {
        base.Update();

        if (!m_aiActor || IsTimeOver() || !m_aiActor.IsInState(EFsmState.Stun)) {
            BuffOver();
        }
    }

    public override void Exit() {
        if(m_aiActor) {
            m_aiActor.SetStunTime(0.0f);
        }
    }
}
