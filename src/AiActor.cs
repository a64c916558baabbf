/*
 * Drives an actor through a state machine with Idle, OtherControlled and Stun states. Awake builds
 * the FsmDiagram and registers each state with enter, update and exit callbacks bound to this
 * object's virtual methods. Subclasses change behaviour by overriding those methods or by calling
 * InheritState afterward. Each frame the machine advances unless the game is paused, and the other
 * methods forward state queries and transitions to the diagram.
 */
using UnityEngine;
using System;
using Boo.Lang;

[System.Serializable]
public class AiActor : Actor {

    private FsmDiagram m_fsm;

    override public void Awake() {
        base.Awake();
        m_fsm = new FsmDiagram();
        // Each method group becomes an Action bound to this instance, and because the methods are
        // virtual, a subclass override runs when one exists.
        AddState(new State(EFsmState.Idle, 
                           new FsmCallback(Idle_Enter),
                           new FsmCallback(Idle_Update),
                           new FsmCallback(Idle_Exit)));
        AddState(new State(EFsmState.OtherControlled,
                           new FsmCallback(OtherControlled_Enter),
                           new FsmCallback(OtherControlled_Update),
                           new FsmCallback(OtherControlled_Exit)));
        AddState(new State(EFsmState.Stun,
                           new FsmCallback(Stun_Enter),
                           new FsmCallback(Stun_Update),
                           new FsmCallback(Stun_Exit)));
    }

    override public void Start() {
        base.Start();
    }
    
    override public void Update() {
        base.Update();

        // The pause check follows base.Update, so base actor logic still runs while paused and
        // only the state callbacks stop.
        if (SceneManager.Singleton().IsGamePaused()) {
            return;
        }
        m_fsm.Update_();
    }

    virtual public void AddState(State state) {
        m_fsm.AddState(state);
    }

    /// <summary>
    /// Replaces the callbacks of a state added in Awake, so it must run after base.Awake; otherwise
    /// GetState returns null and only an error is logged.
    /// </summary>
    virtual public void InheritState(EFsmState name, ICallable enter, ICallable update, ICallable exit) {
        State state = m_fsm.GetState(name);
        if (state == null) {
            Debug.LogError("No such state have been added, please check your code in base Start function");
        }
        else {
            state.SetObjects(enter, update, exit);
        }
    }

    public void InheritState(EFsmState name, StateCallback enter, StateCallback update, StateCallback exit) {
        InheritState(name, new StateCallable(enter), new StateCallable(update), new StateCallable(exit));
    }

    virtual public void ChangeStateTo(EFsmState name) {
        m_fsm.ChangeStateTo(name);
    }

    virtual public bool IsInState(EFsmState name) {
        return m_fsm.IsInState(name);
    }

    virtual public State GetCurrentState() {
        return m_fsm.GetCurrentState();
    }

    virtual public State GetPreState() {
        return m_fsm.GetPreState();
    }
    
    virtual public void OtherControlled() {
        ChangeStateTo(EFsmState.OtherControlled);
    }

    virtual public void BackToIdle() {
        ChangeStateTo(EFsmState.Idle);
    }

    virtual public bool IsControlledByOther() {
        return IsInState(EFsmState.OtherControlled);
    }

    virtual public void Stun() {
        ChangeStateTo(EFsmState.Stun);
    }

    /// <summary>
    /// Empty here; StunDebuff passes its duration before calling Stun and zero on exit.
    /// </summary>
    virtual public void SetStunTime(float stunTime) {
    }

    virtual public void Idle_Enter() {
    }

    virtual public void Idle_Update() {
    }

    virtual public void Idle_Exit() {
    }

    virtual public void OtherControlled_Enter() {
    }

    virtual public void OtherControlled_Update() {
    }

    virtual public void OtherControlled_Exit() {
    }

    virtual public void Stun_Enter() {
    }

    virtual public void Stun_Update() {
    }

    virtual public void Stun_Exit() {
    }
}
