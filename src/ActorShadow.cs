using UnityEngine;

/// <summary>
/// Actor shadow.
/// 按照圈权重投射
/// </summary>
[System.Serializable]
public class ActorShadow : MonoBehaviour
{		
	/// <summary>
	/// The actor.
	/// </summary>
	public GameObject m_actor;
	/// <summary>
	/// 影子最小尺寸
	/// </summary>
	public Vector3 m_scaleNear = new Vector3(0.13f,0.001f,0.13f);	
	/// <summary>
	/// Max distance for shadow.
	/// </summary>
	public float m_maxDistance = 10;
	/// <summary>
	/// 投影偏移
	/// </summary>
	public float m_offsetX;
	
	public bool m_useParent;
	
	/// <summary>
	/// Actor mono.
	/// </summary>
	private Actor m_actorMono;
	
	/// <summary>
	/// The renderer.
	/// </summary>
	private MeshRenderer m_renderer;
	
	[System.NonSerializedAttribute]
	static protected float m_groundLayer = 1 << 8 | 1 << 13;//require specified layer
	[System.NonSerializedAttribute]
	static protected Vector3 m_rayDirection = new Vector3(0,-1,0);
	
	[System.NonSerializedAttribute]
	static float ms_maxDistance = 100f;
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	public virtual void Awake ()
	{
		if(m_actor == null)
			Debug.LogError("Please set the actor object for shadow");
		else
			m_actorMono = m_actor.GetComponent(typeof(Actor)) as Actor;
		m_renderer = GetComponent(typeof(MeshRenderer)) as MeshRenderer;
	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	public virtual void Start ()
	{
		if(!m_useParent)
			transform.parent = null;
		transform.rotation = Quaternion.identity;
	}
	
	/// <summary>
	/// 更新一定要late update
	/// </summary>
	public virtual void LateUpdate()
	{
		if(m_actor == null)
		{
			 // The shadow destroys itself once its actor has been destroyed.
			 Destroy(gameObject);
		}	
		else if(m_actorMono != null)
		{
			m_renderer.enabled = m_actor.active;
			UpdatePosition();
			//不会旋转
			transform.rotation = Quaternion.identity;
		}
	}
	
	/// <summary>
	/// Updates the position.
	/// </summary>
	public virtual void UpdatePosition()
	{
		if(!m_useParent)
			gameObject.transform.position = m_actorMono.GetPhysics().GetPosition();
		else
			gameObject.transform.position = new Vector3(gameObject.transform.position.x, m_actorMono.GetPhysics().GetPosition().y, gameObject.transform.position.z);
		Vector3 pos = gameObject.transform.position;
		pos.x +=  m_actorMono.GetPhysics().GetDirection().x <= 0 ? -m_offsetX: m_offsetX;
		gameObject.transform.position = pos;
		RaycastHit hit = new RaycastHit();
		// Trigger colliders do not count as ground. If no solid ground is found within 100 units,
		// the shadow is hidden.
		if(Physics.Raycast(gameObject.transform.position, m_rayDirection, out hit, ms_maxDistance, (int)m_groundLayer) && hit.collider.isTrigger == false)
		{
			pos = gameObject.transform.position;
			// The shadow is lifted slightly above the hit point so it does not sink into the
			// ground.
			pos.y = hit.point.y + 0.09f;
			gameObject.transform.position = pos;
			Vector3 scale = gameObject.transform.localScale;
			// The shadow shrinks linearly with height and vanishes at m_maxDistance. At distance 5
			// with a max of 10, x is 0.065.
			scale.x = Mathf.Lerp(m_scaleNear.x, 0, hit.distance/m_maxDistance);
			scale.y = Mathf.Lerp(m_scaleNear.y, 0, hit.distance/m_maxDistance);
			scale.z = Mathf.Lerp(m_scaleNear.z, 0, hit.distance/m_maxDistance);
			gameObject.transform.localScale = scale;
		}
		else 
			m_renderer.enabled = false;
	}
	/// <summary>
	/// Raises the draw gizmos event.
	/// </summary>
	public virtual void OnDrawGizmos()
	{
	}
	/// <summary>
	/// Main this instance.
	/// </summary>
	public virtual void Main()
	{

	}
}
