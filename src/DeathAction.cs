/*
 * Once every listed object is null or inactive, this activates the next actions and deactivates
 * itself; an empty list triggers on the first Update.
 */
using UnityEngine;

public class DeathAction :  MonoActionBase{
	public GameObject[] m_gameObjects;
	
	bool m_allInactive;
	// Update is called once per frame
	void Update () 
	{
		m_allInactive = true;
		for(var i = 0;i<m_gameObjects.Length;i++)
		{
			if(m_gameObjects[i]!=null && m_gameObjects[i].active)
			{
				m_allInactive = false;
				break;
			}
		}
		
		if(m_allInactive)
		{
			TriggerNextActions();
			Exit();
		}
	}
}
