/*
 * Timed end page that shows one line of yellow text, picked by the current language and game
 * difficulty, over its background. Both fade in over m_fadeInTime. After m_minDisplayTime, a key,
 * a touch or reaching m_maxDisplayTime moves on to the next page or level.
 */
using UnityEngine;

[System.Serializable]
public class GameEnd_Text : Page {

	public bool			m_useNextPage= false;
	public string		m_nextPage;
	
	public bool			m_useNextLevel= false;
	public string		m_nextLevel;

	public float		m_fadeInTime= 1.0f;
	public float		m_maxDisplayTime= 3.0f;
	public float		m_minDisplayTime= 0.3f;
	
	public HudInfo		m_textInfo;
	
	/// <summary>
	/// One entry per language; text holds one string per difficulty level.
	/// </summary>
	[System.Serializable]
	public class LevelDifficutyText {
		public string[]	text;
	}
	public LevelDifficutyText[] m_texts;


	private float		m_currentTimer;

	public virtual void	Awake(){
		m_currentTimer= 0;
		m_textInfo.position= UiManager.Singleton().ConvertToDeviceScreenPosition(m_textInfo.position);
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
		color= GUI.color;
		color.a= 1;
		GUI.color= color;
		
		// Sets yellow at full alpha, then the fade below reapplies the same alpha ramp to the
		// text; white is restored after drawing.
		GUI.color= Color.yellow;
		//turn into from transparent
		if(m_currentTimer<=m_fadeInTime){
			color= GUI.color;
			color.a= Mathf.Lerp(0.0f, 1.0f, m_currentTimer/m_fadeInTime);
			GUI.color= color;
		}
		OnText();
		color= GUI.color;
		color.a= 1;
		GUI.color= color;
		GUI.color= Color.white;
		OnContinue();
	}
	
	public virtual void	OnText(){
		// Both casts are used as array indexes, so m_texts needs an entry for every language value
		// and each text array needs an entry for every difficulty value.
		PageText(m_textInfo, m_texts[(int)GameOptionsManager.Singleton().GetLanguage()].text[(int)GameManager.Singleton().GetDifficulty()]);
	}

	public virtual void	OnContinue(){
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
