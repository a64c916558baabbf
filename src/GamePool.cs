/*
 * Wraps one pooled prefab with a set preallocation count; Preload builds and fills the pool and
 * must run before objects are spawned or killed through it.
 */
using UnityEngine;


[System.Serializable]
public class GamePool {
	public UnityEngine.GameObject torpedoPrefab;
	
	private GameObjectPool torpedoPool;

	public int torpedoPrefabsToPreAllocate;
	
	public GamePool() {
		torpedoPrefabsToPreAllocate           = 1;
	}
	
	public virtual void Preload() {
		//pre populate all pools
		torpedoPool = new GameObjectPool (torpedoPrefab, torpedoPrefabsToPreAllocate,null,true);
		torpedoPool.PrePopulate(torpedoPrefabsToPreAllocate);
	}
	
	public virtual GameObject InitializeObject(Vector3 spawnPoint,Vector3 eulerAngles) {
		GameObject p = torpedoPool.Spawn(spawnPoint, Quaternion.identity);
		// The spawn uses identity rotation, which the given Euler angles then replace.
		p.transform.eulerAngles = eulerAngles;
		return p;
	}
	
	public virtual GameObject InitializeObject(Vector3 spawnPoint) {
		return  torpedoPool.Spawn(spawnPoint, Quaternion.identity);
	}
	
	public virtual void KillObject(UnityEngine.GameObject obj) {
		torpedoPool.Unspawn(obj);
	}
}
