using UnityEngine;
using System;
using Boo.Lang;

[System.Serializable]
public class AiActor : Actor {

    private FsmDiagram m_fsm;

    /// <summary>
    /// States are registered in Awake so that subclasses can replace their callbacks through
    /// InheritState from Start.
    /// </summary>
    override public void Awake() {
        base.Awake();
        m_fsm = new FsmDiagram();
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

        // While the game is paused the state machine is not ticked, so no state update runs.
        if (SceneManager.Singleton().IsGamePaused()) {
            return;
        }
        m_fsm.Update_();
    }

    override public void AddState(State state) {
        m_fsm.AddState(state);
    }

    /// <summary>
    /// Swaps the enter, update and exit callbacks of a state that has already been added; an
    /// unknown name only logs an error.
    /// </summary>
    override public void InheritState(EFsmState name, ICallable enter, ICallable update, ICallable exit) {
        State state = m_fsm.GetState(name);
        if (state == null) {
            Debug.LogError("No such state have been added, please check your code in base Start function");
        }
        else {
            state.SetObjects(enter, update, exit);
        }
    }

    override public void ChangeStateTo(EFsmState name) {
        m_fsm.ChangeStateTo(name);
    }

    override public bool IsInState(EFsmState name) {
        return m_fsm.IsInState(name);
    }

    override public State GetCurrentState() {
        return m_fsm.GetCurrentState();
    }

    override public State GetPreState() {
        return m_fsm.GetPreState();
    }
    
    override public void OtherControlled() {
        ChangeStateTo(EFsmState.OtherControlled);
    }

    override public void BackToIdle() {
        ChangeStateTo(EFsmState.Idle);
    }

    override public bool IsControlledByOther() {
        return IsInState(EFsmState.OtherControlled);
    }

    /// <summary>
    /// Stun only changes state; SetStunTime has an empty body here, so the stun length is up to
    /// subclasses.
    /// </summary>
    override public void Stun() {
        ChangeStateTo(EFsmState.Stun);
    }

    override public void SetStunTime(float stunTime) {
    }

    /// <summary>
    /// The state callbacks have empty bodies here and are meant to be overridden by concrete
    /// characters.
    /// </summary>
    override public void Idle_Enter() {
    }

    override public void Idle_Update() {
    }

    override public void Idle_Exit() {
    }

    override public void OtherControlled_Enter() {
    }

    override public void OtherControlled_Update() {
    }

    override public void OtherControlled_Exit() {
    }

    override public void Stun_Enter() {
    }

    override public void Stun_Update() {
    }

    override public void Stun_Exit() {
    }
}
