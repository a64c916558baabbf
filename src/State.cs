/*
 * A named state that carries enter, update and exit callbacks for FsmDiagram to invoke. The
 * callbacks are stored as Boo ICallable objects. The second constructor wraps plain parameterless
 * C# methods in StateCallable, which ignores its arguments, runs the method and returns null.
 */
using System;

[Serializable]
public class State
{
    public EFsmState m_name;

    private Boo.Lang.ICallable m_enter;

    private Boo.Lang.ICallable m_update;

    private Boo.Lang.ICallable m_exit;

    public State(EFsmState name, Boo.Lang.ICallable enter, Boo.Lang.ICallable update, Boo.Lang.ICallable exit)
    {
        m_name = name;
        SetObjects(enter, update, exit);
    }

    public State(EFsmState name, StateCallback enter, StateCallback update, StateCallback exit)
        : this(name, new StateCallable(enter), new StateCallable(update), new StateCallable(exit))
    {
    }

    public virtual void Enter()
    {
        // Called with an empty argument array, since none of the callbacks take parameters.
        m_enter.Call(new object[0]);
    }

    public virtual void Update()
    {
        m_update.Call(new object[0]);
    }

    public virtual void Exit()
    {
        m_exit.Call(new object[0]);
    }

    /// <summary>
    /// Replaces all three callbacks together.
    /// </summary>
    public virtual void SetObjects(Boo.Lang.ICallable enter, Boo.Lang.ICallable update, Boo.Lang.ICallable exit)
    {
        m_enter = enter;
        m_update = update;
        m_exit = exit;
    }
}

public delegate void StateCallback();

public class StateCallable : Boo.Lang.ICallable
{
    private StateCallback m_callback;

    public StateCallable(StateCallback callback)
    {
        m_callback = callback;
    }

    public object Call(object[] args)
    {
        m_callback();
        return null;
    }
}
