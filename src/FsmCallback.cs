/*
 * Adapts an Action to Boo's ICallable; Call ignores its arguments and returns null.
 */
using System;
using Boo.Lang;

public class FsmCallback : ICallable {

    private readonly Action m_action;

    public FsmCallback(Action action) {
        m_action = action;
    }

    public object Call(object[] args) {
        m_action();
        return null;
    }
}
