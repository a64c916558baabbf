/*
 * Timed end-credits page that fades in its background and title together. It leaves after the
 * minimum display time on any key or touch, or on its own once the maximum display time is
 * reached. Update advances the timer and checks for leaving, and OnGUI draws and checks again. The
 * target is m_nextPage if m_useNextPage is set, otherwise m_nextLevel if m_useNextLevel is set.
 */
using UnityEngine;

[System.Serializable]
public class GameEnd_Credits : Page {

	public bool			m_useNextPage= false;
	public string		m_nextPage;
	
	public bool			m_useNextLevel= false;
	public string		m_nextLevel;

	public Vector2		m_titlePosition;
	public Texture		m_title;
	
	public float		m_fadeInTime= 1.0f;
	public float		m_maxDisplayTime= 3.0f;
	public float		m_minDisplayTime= 0.3f;
	
	private float		m_currentTimer;
	
	public virtual void	Awake(){
		m_currentTimer= 0;
		m_titlePosition= UiManager.Singleton().ConvertToDeviceScreenPosition(m_titlePosition);
	}
	
	public virtual void	Update(){
		m_currentTimer+= Time.deltaTime;
		OnContinue();
	}
	
	public override void	OnGUI(){
		Color color;
		//turn into from black
		if(m_currentTimer<=m_fadeInTime){
			color= GUI.color;
			color.a= Mathf.Lerp(0.0f, 1.0f, m_currentTimer/m_fadeInTime);
			GUI.color= color;
		}
		OnBackground();
		// The title is drawn before alpha is restored, so it fades in along with the background.
		OnTitle();
		color= GUI.color;
		color.a= 1;
		GUI.color= color;
		OnContinue();
	}
	
	public virtual void	OnContinue(){
		//continue timer
		if(m_currentTimer>=m_minDisplayTime){
			if(	Input.anyKeyDown ||
			   	Input.touchCount>0 ||
			   	m_currentTimer>=m_maxDisplayTime){
				SetEnabled(false);
				// A page switch takes priority when both flags are set.
				if(m_useNextPage){
					UiManager.Singleton().SwitchPage(this, m_nextPage);
				}else if(m_useNextLevel){
					SwitchLevelTrigger.SwitchLevel(m_nextLevel, string.Empty, true, 0, false);
				}
			}
		}
	}
	
	public virtual void OnTitle() {
		GUI.DrawTexture(new Rect(m_titlePosition.x,
		                         m_titlePosition.y,
		                         m_title.width * UiManager.Singleton().GetScreenSizeFactor().x,
		                         m_title.height * UiManager.Singleton().GetScreenSizeFactor().y),
		                m_title, 
		                ScaleMode.StretchToFill,
		                true);
	}
}
