/*
 * Floating red health bar drawn with a LineRenderer above an Actor. DisplayHpBar starts a
 * countdown of m_hpBarDisplayTime seconds. While it runs, Update places the line above the
 * attacked bone, or above the actor's physics position if no bone is set, with a length
 * proportional to current over maximum HP.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(Actor))]
public class HpBar : MonoBehaviour {
	public float				m_hpBarDisplayTime= 3.0f;
	public float				m_hpBarLength= 1.0f;
	public float				m_hpOffsetX= 0f;
	public float				m_hpOffsetY= 0.5f;
	public GameObject			m_attackedBone;


	private float				m_hpBarDisplayTimer;
	private LineRenderer		m_lineRenderer;
	private Color				m_startColor= Color.red;
	private Color				m_endColor= Color.red;
	private Actor				m_actor;
	
	public virtual void Start () {
		m_lineRenderer= gameObject.AddComponent(typeof(LineRenderer)) as LineRenderer;
		m_lineRenderer.material = new Material( Shader.Find( "Particles/Additive" ) );
		// Gives the material a single red pixel as its main texture.
		Texture2D t= new Texture2D(1, 1);
		t.SetPixel(0, 0, new Color(1, 0, 0, 1));
		t.Apply();
		m_lineRenderer.material.color = Color.red;
		m_lineRenderer.material.mainTexture = t;
		m_lineRenderer.SetColors(m_startColor, m_endColor);
		m_lineRenderer.SetWidth(0.09f, 0.09f);
		m_actor= GetComponent(typeof(Actor)) as Actor;
	}
	public virtual void DisplayHpBar(){
		m_hpBarDisplayTimer= m_hpBarDisplayTime;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if(m_hpBarDisplayTimer>0){
			m_hpBarDisplayTimer-= Time.deltaTime;
			var p= Vector2.zero;
			if( m_attackedBone!=null )
				p= m_attackedBone.transform.position;
			else
				p= m_actor.GetPhysics().GetPosition();
			// Facing right or still (direction >= 0) shifts the bar left by m_hpOffsetX; facing
			// left shifts it right.
			float offsetX= 0;
			if(m_actor.GetPhysics().GetDirectionX() >= 0)
				offsetX= -m_hpOffsetX;
			else
				offsetX= m_hpOffsetX;
			m_lineRenderer.SetPosition(0, new Vector3(p.x - m_hpBarLength/2 + offsetX, p.y + m_actor.GetActorInfo().scale.y + m_hpOffsetY, 0));
			// Lerp clamps its fraction to 0..1. For example, a length of 1 with 30 of 60 HP ends
			// 0.5 right of the start, and HP above max still draws full length.
			m_lineRenderer.SetPosition(1, new Vector3(p.x - m_hpBarLength/2 +
			                                     Mathf.Lerp(0f, m_hpBarLength, UnityScript.Lang.UnityBuiltins.parseFloat(m_actor.GetHp())/UnityScript.Lang.UnityBuiltins.parseFloat(m_actor.GetMaxHp())) + offsetX, p.y + m_actor.GetActorInfo().scale.y + m_hpOffsetY, 0));
			m_lineRenderer.enabled= true;
		}else{
			m_lineRenderer.enabled= false;
		}
	}
}
