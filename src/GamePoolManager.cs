using UnityEngine;

[System.Serializable]
public class GamePoolManager  : MonoBehaviour{

		[System.NonSerialized]
		public static GamePoolManager m_instance;
		public GamePoolElement[] m_pools;
		public GamePoolManager() {
		}
		
		static GamePoolManager()
		{
				
		}
		
		/// <summary>
		/// The first instance becomes m_instance; a later one logs an error but still preloads its
		/// own pools.
		/// </summary>
		public virtual void Awake () {
				if (m_instance == null) {
						m_instance = this;
				} else {
						Debug.LogError ("GamePoolManager is a singleton, should not be createdt more than once.");
				}
				foreach(GamePoolElement gpe in m_pools)
				{
						gpe.gamePool.Preload();
				}
		}
	
		public static GamePoolManager GetInstance()
		{
				if (m_instance == null) {
						Debug.LogError ("GamePoolManager should not be null");	
				}
				return m_instance;
		}

	/// <summary>
	/// The first element with a matching type wins. Null means no such pool, and the callers below
	/// then do nothing.
	/// </summary>
	public virtual GamePool GetPool(EGamePool type){
		foreach(GamePoolElement gop in m_pools)
		{
			if(gop.type == type)
			{

				return gop.gamePool;
			}
		}
		return null;
	}
	
		public virtual GameObject InitializeObject(EGamePool type,Vector3 spawnPoint,Vector3 eulerAngles){
				// find out which element it is
				GamePool gop = GetPool(type);
				if (gop != null)
						return gop.InitializeObject(spawnPoint, eulerAngles);
				else return null;
		}

		public virtual void KillObject(EGamePool type,GameObject obj)
		{
				GamePool gop = GetPool(type);
				if (gop != null)
						gop.KillObject(obj);
		}
		
		public virtual void  OnDestroy (){
				// After this, GetInstance logs an error and returns null until another manager
				// wakes. A duplicate that Awake rejected leaves the first manager in place.
				if (m_instance == this)
						m_instance = null;
		}
}
