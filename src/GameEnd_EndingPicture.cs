/*
 * Timed picture page whose background fades in from transparent over m_fadeInTime. Once
 * m_minDisplayTime has passed, a key press, a touch, or reaching m_maxDisplayTime disables it and
 * switches to m_nextPage or loads m_nextLevel.
 */
using UnityEngine;

[System.Serializable]
public class GameEnd_EndingPicture : Page {

	public bool			m_useNextPage= false;
	public string		m_nextPage;
	
	public bool			m_useNextLevel= false;
	public string		m_nextLevel;

	public float		m_fadeInTime= 1.0f;
	public float		m_maxDisplayTime= 3.0f;
	public float		m_minDisplayTime= 0.3f;

	private float		m_currentTimer;
	
	public virtual void	Awake(){
		m_currentTimer= 0;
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
		// Restores full alpha after the background so anything drawn after it in this method does
		// not inherit the fade.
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
				if(m_useNextPage){
					UiManager.Singleton().SwitchPage(this, m_nextPage);
				}else if(m_useNextLevel){
					SwitchLevelTrigger.SwitchLevel(m_nextLevel, string.Empty, true, 0, false);
				}
			}
		}
	}
}
