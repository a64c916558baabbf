/*
 * On the first entry by a collider with m_effectiveTag, takes one object from the GamePool of each
 * listed actor type and places it at that entry's spawn position. Each spawned ActorBase gets a
 * callback that returns it to the pool it came from.
 */
using UnityEngine;

using UnityScript.Lang;
using System;
[System.Serializable()]
public class SpawnActorInfo
{
	public Transform spawnPosition;
	
	public EGamePool actorType;
}

[System.Serializable()]
public class SpawnActorTrigger : MonoBehaviour
{
	public String m_effectiveTag = string.Empty;
	
	public SpawnActorInfo[] m_spawnActorList;
	
	private bool m_triggered = false;
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if (!m_triggered && other.tag == m_effectiveTag) {
			m_triggered = true;
			GamePool pool = null;
			GameObject gameObject = null;
			ActorBase actor = null;
			for (int i = 0; i < m_spawnActorList.Length; ++i)
			{
				pool = GamePoolManager.GetInstance().GetPool(m_spawnActorList[i].actorType);
				gameObject = pool.InitializeObject(m_spawnActorList[i].spawnPosition.position);
				actor = gameObject.GetComponent(typeof(ActorBase)) as ActorBase;
				if (actor != null) {
					// Each callback keeps its own pool, so objects from different pools are
					// returned to the right one.
					actor.SetLifeControllCallback(new PoolKillCallback(pool));
				}
				
			}
		}
		
	}
	
	public virtual void Main()
	{
	}
	
	private sealed class PoolKillCallback : Boo.Lang.ICallable
	{
		private GamePool m_pool;
		
		public PoolKillCallback(GamePool pool)
		{
			m_pool = pool;
		}
		
		public object Call(object[] args)
		{
			// args[0] must be the GameObject to kill; any other type reaches KillObject as null
			// through the as cast.
			m_pool.KillObject(args[0] as GameObject);
			return null;
		}
	}
	
}
