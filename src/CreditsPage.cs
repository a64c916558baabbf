/*
 * Credits screen that scales its title and back button from the 1024x768 reference layout in
 * Awake. Each OnGUI pass draws the background, back button and title. It loads m_backLevel when
 * the back button is clicked or the joystick Back button has been pressed.
 */
using UnityEngine;

[System.Serializable]
public class CreditsPage : Page {

	public HudInfo		m_backButtonInfo;
	public string		m_backLevel;
	public Vector2		m_titlePosition;
	public Texture		m_title;


	private bool		m_joyStickBack;
	
	public virtual void Awake(){
		m_backButtonInfo.position= UiManager.Singleton().ConvertToDeviceScreenPosition(m_backButtonInfo.position);
		m_titlePosition= UiManager.Singleton().ConvertToDeviceScreenPosition(m_titlePosition);
	}

	public virtual void Update(){
		// Latched: set true here and read by OnBackButton; nothing in this class sets it back to
		// false.
		if(Input.GetButtonDown(EInputStringName.Back.ToString()))
			 m_joyStickBack= true;
	}
	
	public override void OnGUI(){
		OnBackground();
		OnBackButton();
		OnTitle();
	}

	public override void OnBackButton () {
		if(PageButton(m_backButtonInfo) || m_joyStickBack){
			SetEnabled(false);
			SwitchLevelTrigger.SwitchLevel(m_backLevel, string.Empty, true, 0, false);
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
