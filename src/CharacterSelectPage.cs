/*
 * Character select screen drawn with immediate-mode GUI. Awake scales the title, back button and
 * character buttons from the 1024x768 reference layout to the device screen, and Update latches
 * joystick Fire1 and Back presses. OnGUI draws everything and acts on clicks or on those latched
 * presses. Choosing a character sets up a one-player game at Normal difficulty and loads
 * m_nextLevel. Going back sets the player count to zero and loads m_backLevel.
 */
using UnityEngine;

[System.Serializable]
public class CharacterButtonInfo : HudInfo{
	public bool			enable;
	public string		actorName= string.Empty;
}

[System.Serializable]
public class CharacterSelectPage : Page {

	public HudInfo				m_backButtonInfo;
	public string				m_backLevel;
	public CharacterButtonInfo[]m_characterButtons;
	public Vector2				m_titlePosition;
	public Texture				m_title;
	public string				m_nextLevel;

	/// <summary>
	/// Loop counter shared by both Awake and OnCharacterButtons.
	/// </summary>
	private int i;

	/// <summary>
	/// True only in a frame where Fire1 went down. It selects the first enabled button in array
	/// order, because the loop breaks after acting.
	/// </summary>
	private bool				m_joyStickButtonDown= false;
	private bool				m_joyStickBack;
	
	public virtual void Awake(){
		m_backButtonInfo.position= UiManager.Singleton().ConvertToDeviceScreenPosition(m_backButtonInfo.position);
		m_titlePosition= UiManager.Singleton().ConvertToDeviceScreenPosition(m_titlePosition);

		for(i=0; i<m_characterButtons.Length; i++){
			m_characterButtons[i].position= UiManager.Singleton().ConvertToDeviceScreenPosition(m_characterButtons[i].position);
		}
	}

	public virtual void Update(){
		if(Input.GetButtonDown(EInputStringName.Fire1.ToString()))
			m_joyStickButtonDown= true;
		else
			m_joyStickButtonDown= false;
		// Set true here and not cleared in this class; OnBackButton reads it.
		if(Input.GetButtonDown(EInputStringName.Back.ToString()))
			m_joyStickBack= true;
	}
	
	public override void OnGUI(){
		OnBackground();
		OnTitle();
		OnBackButton();
		OnCharacterButtons();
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

	public override void OnBackButton() {
		if(PageButton(m_backButtonInfo) ||
		  m_joyStickBack){
			GameManager.Singleton().SetPlayerCount(0);
			SetEnabled(false);
			SwitchLevelTrigger.SwitchLevel(m_backLevel, string.Empty, true, 0, false);
		}
	}
	
	public virtual void OnCharacterButtons () {
		for(i=0; i<m_characterButtons.Length; i++){
			if(	m_characterButtons[i].enable){
				GUI.enabled= true;
				if(PageButton(m_characterButtons[i]) ||
				  m_joyStickButtonDown){
					GameManager.Singleton().SetPlayerCount(1);
					GameManager.Singleton().SetActor(m_characterButtons[i].actorName, 0);
					GameManager.Singleton().SetDifficulty(EGameDifficulty.Normal);
					SetEnabled(false);
					SwitchLevelTrigger.SwitchLevel(m_nextLevel, string.Empty, true, 0, false);
					break;
				}
			}
		}
	}
}
