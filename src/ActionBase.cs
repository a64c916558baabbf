using System;
using UnityEngine;

/// <summary>
/// Enter runs once, then Update runs each frame until it returns true, then Exit. Subclasses set
/// m_isFinishedSuccess, and unoverridden methods log errors.
/// </summary>
[Serializable]
public class ActionBase 
{
	protected bool m_isFinishedSuccess;
	
	//constructor
	//need be overrided
	public ActionBase()
    {
    }
	
	// need be overrided
	public virtual void Enter()
	{
		Debug.LogError("No implement in ActionBase");
	}
	
	// need be overrided
	public virtual bool Update()
	{
		Debug.LogError("No implement in ActionBase");
		return true;
	}
	
	// need be overrided
	public virtual void Exit()
	{
		Debug.LogError("No implement in ActionBase");
	}
	
	public virtual bool IsFinishedSuccess()
	{
		return m_isFinishedSuccess;
	}
};
