/*
 * Runs one State at a time, chosen from a list filled by AddState. ChangeStateTo looks up the new
 * state by name, calls Exit on the current one, keeps it as the previous state, and then calls
 * Enter. Update_ forwards to the current state's Update and does nothing before the first change.
 */
using System;
using UnityEngine;

[Serializable]
public class FsmDiagram
{
    private UnityScript.Lang.Array m_stateList;
    private State m_currentState;
    private State m_preState;

    public FsmDiagram()
    {
        m_stateList = new UnityScript.Lang.Array();
    }

    public virtual void Update_()
    {
        if (m_currentState != null)
        {
            m_currentState.Update();
        }
    }

    public virtual void AddState(State state)
    {
        if (state != null)
        {
            m_stateList.Push(state);
        }
    }

    /// <summary>
    /// An unknown name changes nothing, while the name of the current state runs its Exit and then
    /// its Enter again.
    /// </summary>
    public virtual void ChangeStateTo(EFsmState name)
    {
        State state = GetState(name);
        if (state != null)
        {
            if (m_currentState != null)
            {
                m_currentState.Exit();
            }
            m_preState = m_currentState;
            m_currentState = state;
            state.Enter();
        }
    }

    public virtual bool IsInState(EFsmState name)
    {
        return m_currentState != null && m_currentState.m_name == name;
    }

    public virtual State GetCurrentState()
    {
        return m_currentState;
    }

    public virtual State GetPreState()
    {
        return m_preState;
    }

    public virtual State GetState(EFsmState name)
    {
        // A linear scan that returns the first match, so a second state with the same name is
        // never found; it returns null when the name is absent.
        int i = 0;
        while (i < m_stateList.length)
        {
            if ((m_stateList[i] as State).m_name == name)
            {
                return m_stateList[i] as State;
            }
            i++;
        }
        return null;
    }
}
