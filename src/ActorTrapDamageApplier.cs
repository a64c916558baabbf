using UnityEngine;
/// <summary>
/// Actor trap damage applier.
/// </summary>
[System.Serializable]
public class ActorTrapDamageApplier : MonoBehaviour
{
	public GameObject m_actorObj;
	/// <summary>
	/// Death time.
	/// </summary>
	[System.NonSerializedAttribute]
	static protected float ms_deathTriggerMovingTime = 0.35f;
	/// <summary>
	/// Death trigger moving timer.
	/// </summary>
	private float m_deathTriggerMovingTimer = 0;
	/// <summary>
	/// The actor.
	/// </summary>
	private Actor m_actor;
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	public virtual void Awake()
	{
		if(m_actorObj != null)
			m_actor = m_actorObj.GetComponent(typeof(Actor)) as Actor;
	}
	
	/// <summary>
	/// Raises the trigger stay event.
	/// </summary>
	/// <param name='collision'>
	/// Collision.
	/// </param>
	public virtual void OnTriggerStay(Collider collision)
	{
		if(m_actor == null)
			return;
		
		GameObject targetObj = collision.gameObject;
		switch(targetObj.tag)
		{
		case "DeathTrigger":
		{
			// Time is counted only while the actor is moving in the death trigger.
			if(m_actor.GetPhysics().IsMoving())
				m_deathTriggerMovingTimer += Time.deltaTime;
			// Every 0.35 s of movement deals one trap hit. The timer is never cleared on exit, so
			// the time builds up across separate visits.
			if(m_deathTriggerMovingTimer >= ms_deathTriggerMovingTime)
			{
				m_deathTriggerMovingTimer = 0;
				m_actor.TrapDamage();
			}
			break;
		}
		default:
			break;
		}
	}
	/// <summary>
	/// Main this instance.
	/// </summary>
	public virtual void Main()
	{

	}
}
