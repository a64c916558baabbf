/*
 * A floating screen label. Each frame it moves a world position by m_moveSpeed and projects it to
 * viewport coordinates for the GUIText. Near the end of m_displayTime it fades the text alpha to
 * zero, then calls DestorySelf. OnEnable restarts the timer, and SetInitPosition seeds the start
 * point with a small random jitter.
 */
using UnityEngine;

[System.Serializable()]
[RequireComponent(typeof(GUIText))]
public class FadeInLabel : ActorBase
{
	public Vector3 m_moveSpeed;
	
	public bool m_useMainCamera = true;
	
	public Camera m_cameraToUse = null;
	
	public float m_displayTime = 0.5f;
	
	public float m_fadeOutTime = 0.2f;
	
	public Color m_textColor;
	
	private Camera m_cam = null;
	
	private Transform m_camTransform;
	
	private Vector3 m_currentPosition;
	
	private GUIText m_guiText;
	
	private float m_timer;
	
	private Vector3 ms_randomOffset= new Vector3(1, 1, 0);
	
	public virtual void Awake()
	{
		m_guiText = GetComponent(typeof(GUIText)) as GUIText;
		m_guiText.material.color = m_textColor;
	}
	
	public virtual void Start()
	{
		if (m_useMainCamera) {
			m_cam = Camera.main;
		}
		else {
			m_cam = m_cameraToUse;
		}
		m_camTransform = m_cam.transform;
		// The check also fires when the two times are equal, not only when the fade is longer.
		if (!(m_fadeOutTime < m_displayTime)) {
			Debug.LogError("Fade out time should not be bigger than display time.");
		}
	}
	
	public virtual void OnEnable()
	{
		m_timer = 0;
	}
	
	public virtual void SetText(string str)
	{
		m_guiText.text = str;
	}
	
	public virtual void SetInitPosition(Vector3 pos)
	{	
		// X and y are each jittered within -1 to 1; z uses Range(0, 0), which is 0.
		m_currentPosition = pos + new Vector3(UnityEngine.Random.Range(-ms_randomOffset.x, ms_randomOffset.x), UnityEngine.Random.Range(-ms_randomOffset.y, ms_randomOffset.y), UnityEngine.Random.Range(-ms_randomOffset.z, ms_randomOffset.z));
	}
	
	public virtual void Update()
	{
		m_currentPosition += (m_moveSpeed * Time.deltaTime);
		// GUIText is positioned in viewport space, where 0 to 1 spans the screen, so the world
		// point is converted every frame.
		transform.position = m_cam.WorldToViewportPoint(m_currentPosition);
		m_timer += Time.deltaTime;
		if (m_timer >= m_displayTime)
		{
			Color color = m_guiText.material.color;
			// Alpha is set back to 1 before DestorySelf, leaving the material opaque.
			color.a = 1;
			m_guiText.material.color = color;
			DestorySelf();
		}
		else if (m_timer >= (m_displayTime - m_fadeOutTime))
		{
			// With display 0.5 and fade 0.2, fading starts at 0.3; at timer 0.4 the factor is
			// (0.4-0.3)/0.2 = 0.5, giving alpha 0.5.
			float a = Mathf.Lerp(1, 0, ((m_timer - (m_displayTime - m_fadeOutTime)) / m_fadeOutTime));
			Color color = m_guiText.material.color;
			color.a = a;
			m_guiText.material.color = color;
		}
		
	}
	
	public virtual void Main()
	{
	}
	
}
