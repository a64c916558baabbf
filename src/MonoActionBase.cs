/*
 * Base for scene actions chained by activation: each object sets its active state at Start, and on
 * completion it can activate the objects in m_nextActionObjects and deactivate itself.
 */
using UnityEngine;

public class MonoActionBase : MonoBehaviour 
{
	public GameObject[] m_nextActionObjects;
	public bool m_activeAtBegin;
	// Use this for initialization
	void Start () 
	{
		gameObject.active = m_activeAtBegin;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public virtual void Exit()
	{
		gameObject.active = false;
	}
	
	public virtual void TriggerNextActions()
    {
		// Null entries are skipped, and each target is activated together with all its children.
		for(var i = 0;i<m_nextActionObjects.Length;i++)
		{
			if(m_nextActionObjects[i]!=null)
				m_nextActionObjects[i].SetActiveRecursively(true);
		}
    }
}
