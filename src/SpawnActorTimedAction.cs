using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Spawns every listed actor from its pool once the delay runs out. With m_respawnWhenAllDead set, it
/// restarts the delay when all of them are gone.
/// </summary>
public class SpawnActorTimedAction : MonoActionBase {
	public SpawnActorInfo[] m_spawnActorList;
	public float		m_timeDelay;
	public bool			m_respawnWhenAllDead = true;
	
	private float			m_timer = 0;
	private List<GameObject>		m_gameObjects;
	
	
	private bool m_allGone;
	// Use this for initialization
	void Start () 
	{
		Reset();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Until the spawn step creates the list (again after each Reset) the delay counts down; a
		// zero delay spawns at once.
		if(m_gameObjects == null)
		{
			m_timer -= Time.deltaTime;
			if(m_timer<=0)
			{
				GamePool pool = null;
				GameObject go = null;
				ActorBase actor = null;
				m_gameObjects = new List<GameObject>(m_spawnActorList.Length);
				for(var i=0;i<m_spawnActorList.Length;i++)
				{
					pool = GamePoolManager.GetInstance().GetPool(m_spawnActorList[i].actorType);
					go = pool.InitializeObject(m_spawnActorList[i].spawnPosition.position , new Vector3(0 , -90 ,0));
					
					actor = go.GetComponent(typeof(ActorBase)) as ActorBase;
					m_gameObjects.Add(go);
					if(actor!=null)
						actor.SetLifeControllCallback(new Actor.PoolKillCallback(pool));
				}
			}
	    }
		else
		{
			m_allGone = true;
			for(var i=0;i<m_gameObjects.Count;i++)
			{
				if(m_gameObjects[i]!=null && m_gameObjects[i].active)
				{
					m_allGone = false;
					break;
				}
			}
			
			// Destroyed and inactive objects both count as gone.
			if(m_allGone && m_respawnWhenAllDead)
				Reset();
		}
	}
	
	public virtual void Reset()
	{
		m_timer = m_timeDelay;
		m_gameObjects = null;
	}
}
