/*
 * Deactivates every listed object at Start and reactivates them all the first time a collider with
 * m_effectiveTag enters. Later entries do nothing.
 */
using UnityEngine;

[System.Serializable()]
public class GameObjectActiveTrigger : MonoBehaviour
{
	public string m_effectiveTag = string.Empty;
	
	public GameObject[] m_objs;
	
	private bool m_trigged = false;
	
	public virtual void Start()
	{
		for(int i = 0; i < m_objs.Length; ++i)
			m_objs[i].SetActiveRecursively(false);
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == m_effectiveTag && !this.m_trigged) {
			m_trigged = true;
			for(int i = 0; i < m_objs.Length; ++i)
				m_objs[i].SetActiveRecursively(true);
		}
		
	}
	
	public virtual void Main()
	{
	}
	
}
