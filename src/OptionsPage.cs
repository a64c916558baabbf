/*
 * Draws the options screen and writes each change straight into GameOptionsManager. Each OnGUI
 * pass draws the background and scaled title, the back and reset buttons, and toggle-plus-button
 * pairs for background music, sound and slice blade. When IsTclPlatform is true, four joystick
 * handlers walk NowButtenID along Music, Sound, IsPhone and ResetGame and flip or reset the
 * selected option. Update latches Fire1 and the back input for the frame and re-arms m_joyNum,
 * allowing at most one joystick confirm per frame across OnGUI's repeated calls. Leaving through
 * the back button saves the options first.
 */
using UnityEngine;




[System.Serializable]
public class OptionsPage:Page
{
    
    public HudInfo                      m_backButtonInfo;
    public string                       m_backLevel;


    public HudInfo                      m_resetButtonInfo;


    public HudInfo                      m_bgmToggleInfo;
    public HudInfo                      m_bgmButtonInfo;


    public HudInfo                      m_soundToggleInfo;
    public HudInfo                      m_soundButtonInfo;


    public HudInfo                      m_sliceBladeToggleInfo;
    public HudInfo                      m_sliceBladeButtonInfo;

    public Vector2                      m_optionsBackgourndPosition;
    public Texture                      m_optionsBackground;

    public Vector2                      m_optionsTitlePosition;
    public Texture                      m_optionsTitle;
    
    /// <summary>
    /// Two labels for the language grid. Start and OnLanguageSelectionGrid overwrite them from
    /// m_SelectionString while skipping its last entry, so m_dialogue may hold at most three
    /// entries.
    /// </summary>
    private string[] m_languageLabels = {"English", "Chinese"};
    public GUIStyle 							m_SelectionGridStyle;
    /// <summary>
    /// Each field divides the screen size instead of giving pixels: x of 4 on a 1280-wide screen
    /// places the grid at 320. A zero field divides by zero and gives an infinite rect.
    /// </summary>
    public Rect 								m_SelectionPosition;
    public LabelString[] 						m_SelectionString;
    public Font[] 								m_SelectionFont;


    public ECurrentButtenID                 NowButtenID;
    bool m_joyStickButtonDown = false;
    bool m_joyStickBack = false;
    public ButtenPressTime                  m_buttenPressTime;
    public int								selGridInt;
    public int                          m_joyNum=0;

    public virtual void Awake() 
    {
		NowButtenID = ECurrentButtenID.Music;

        m_backButtonInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_backButtonInfo.position);
        m_resetButtonInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_resetButtonInfo.position);

        m_bgmToggleInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_bgmToggleInfo.position);
        m_bgmButtonInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_bgmButtonInfo.position);

        m_soundToggleInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_soundToggleInfo.position);
        m_soundButtonInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_soundButtonInfo.position);

        m_sliceBladeToggleInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_sliceBladeToggleInfo.position);
        m_sliceBladeButtonInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_sliceBladeButtonInfo.position);

    }

    public override void Start () 
    {
		// The current language's numeric value indexes both m_SelectionFont and m_SelectionString,
		// so both arrays must be ordered like ELanguage and cover each of its values.
		m_SelectionGridStyle.font = m_SelectionFont[(int)GameOptionsManager.Singleton().GetLanguage()];
			for (int i = 0; i < m_SelectionString[(int)GameOptionsManager.Singleton().GetLanguage()].m_dialogue.Length-1; i++) {
			m_languageLabels[i] = m_SelectionString[(int)GameOptionsManager.Singleton().GetLanguage()].m_dialogue[i];
			}
    }

    public virtual void Update () 
    {
		if(m_joyNum>=1)m_joyNum=0;
			if(Input.GetButtonDown(EInputStringName.Fire1.ToString())){m_joyStickButtonDown = true;
			}else{m_joyStickButtonDown = false;}

				if(Input.GetButtonDown(EInputStringName.Back.ToString())){m_joyStickBack = true;
				}else{m_joyStickBack = false;}

            // Checked after the Back input, so a held Escape key keeps m_joyStickBack true for
            // every frame it is down, not just the first.
            if(Input.GetKey(KeyCode.Escape)){m_joyStickBack = true;
            }
    }
    
    public override void OnGUI()
    {
        OnBackground();
        // Both position and size are multiplied by the screen size factor, and StretchToFill fills
        // that rect; a 400 by 100 title with factor (1.5, 1.2) draws at 600 by 120.
        GUI.DrawTexture(new Rect(m_optionsTitlePosition.x*UiManager.Singleton().GetScreenSizeFactor().x,
                                m_optionsTitlePosition.y*UiManager.Singleton().GetScreenSizeFactor().y,
                                m_optionsTitle.width*UiManager.Singleton().GetScreenSizeFactor().x,
                                m_optionsTitle.height*UiManager.Singleton().GetScreenSizeFactor().y),
                                m_optionsTitle,ScaleMode.StretchToFill,true);

        OnBackButton();
        OnResetButton();
        OnBgmToggle();
        OnSoundToggle();
        OnSliceBladeToggle();
        if(IsTclPlatform()){JoyStickOnBgm();JoyStickOnSound();JoyStickOnSliceBlade();JoyStickOnReset();}
    }

	public virtual void JoystickLanguageSelectionGrid () 
	{

	}

	public virtual void OnLanguageSelectionGrid ()
	{

		m_SelectionGridStyle.font = m_SelectionFont[(int)GameOptionsManager.Singleton().GetLanguage()];
			for (int i = 0; i < m_SelectionString[(int)GameOptionsManager.Singleton().GetLanguage()].m_dialogue.Length-1; i++) {
			m_languageLabels[i] = m_SelectionString[(int)GameOptionsManager.Singleton().GetLanguage()].m_dialogue[i];
			}

		// SelectionGrid returns the clicked index, or the current language passed in when nothing
		// is clicked. The result is written back through SetLanguage on every call, with the
		// labels laid out in two columns.
		GameOptionsManager.Singleton().SetLanguage ((ELanguage)GUI.SelectionGrid (
			new Rect (Screen.width / m_SelectionPosition.x, 
	         Screen.height / m_SelectionPosition.y, 
		  Screen.width/m_SelectionPosition.width,
	      Screen.height/m_SelectionPosition.height),(int)GameOptionsManager.Singleton().GetLanguage(),	m_languageLabels,2, m_SelectionGridStyle));
	}

    public override void OnBackButton()
    {
        // m_joyStickBack lets the joystick Back input or Escape leave without a click. Options are
        // saved before the page is disabled and the game switches to m_backLevel.
        if(PageButton(m_backButtonInfo)||m_joyStickBack)
        {
            GameOptionsManager.Singleton().Save();
            SetEnabled(false);
            SwitchLevelTrigger.SwitchLevel(m_backLevel,string.Empty,true);
        }
    }

    public virtual void OnResetButton()
    {
        if(PageButton(m_resetButtonInfo))
        {
            GameManager.Singleton().Reset();
            GameOptionsManager.Singleton().Reset();
        }
    }

    public virtual void JoyStickOnReset()
    {
		if(NowButtenID == ECurrentButtenID.ResetGame){
		if(DelayTime(m_buttenPressTime,0.4f)){
			// ResetGame ends the chain: only negative Y changes the selection, back to IsPhone,
			// and X input checked first blocks any Y move.
			if(GetInputJoystickNameNegative(EInputStringName.JoystickX.ToString(),0)){}
			else  if(GetInputJoystickNamePositive(EInputStringName.JoystickY.ToString(),0)){}
					else if(GetInputJoystickNamePositive(EInputStringName.JoystickX.ToString(),0)){}
						else if(GetInputJoystickNameNegative(EInputStringName.JoystickY.ToString(),0)){
						NowButtenID = ECurrentButtenID.IsPhone;
						}
					}

			OptionsPageLabel(10,m_resetButtonInfo);
			
			if(m_joyStickButtonDown && m_joyNum<1){
			m_joyNum++;
			// Joystick confirm calls only GameOptionsManager.Reset, whereas the on-screen reset
			// button also calls GameManager.Reset.
			GameOptionsManager.Singleton().Reset();
			}
		}
    }

    public virtual void OnBgmToggle()
    {
        // PageToggle gets the current value, and its result is written back on every pass, so an
        // untouched toggle sets the same value again. The neighbouring button then flips the flag,
        // and both controls stay in step because both read IsBgmEnabled.
        GameOptionsManager.Singleton().EnableBgm(PageToggle(m_bgmToggleInfo,GameOptionsManager.Singleton().IsBgmEnabled(),string.Empty));
        if(PageButton(m_bgmButtonInfo))
        {
            GameOptionsManager.Singleton().EnableBgm(!GameOptionsManager.Singleton().IsBgmEnabled());
        }
    }

    public virtual void JoyStickOnBgm()
    {
		if(NowButtenID == ECurrentButtenID.Music){
		if(DelayTime(m_buttenPressTime,0.4f)){
			// Music starts the chain: positive Y moves to Sound.
			if(GetInputJoystickNameNegative(EInputStringName.JoystickX.ToString(),0)){}
			else  if(GetInputJoystickNamePositive(EInputStringName.JoystickY.ToString(),0)){
						NowButtenID = ECurrentButtenID.Sound;
					}else if(GetInputJoystickNamePositive(EInputStringName.JoystickX.ToString(),0)){}
						else if(GetInputJoystickNameNegative(EInputStringName.JoystickY.ToString(),0)){}
					}

			OptionsPageLabel(10,m_bgmButtonInfo);
			
			if(m_joyStickButtonDown && m_joyNum<1){
			m_joyNum++;
			// Confirm flips background music, the same as the on-screen button.
			GameOptionsManager.Singleton().EnableBgm(!GameOptionsManager.Singleton().IsBgmEnabled());
			}
		}
    }

    public virtual void OnSoundToggle()
    {
        GameOptionsManager.Singleton().EnableSound(PageToggle(m_soundToggleInfo,GameOptionsManager.Singleton().IsSoundEnabled(),string.Empty));
        if(PageButton(m_soundButtonInfo))
        {
            GameOptionsManager.Singleton().EnableSound(!GameOptionsManager.Singleton().IsSoundEnabled());
        }
    }

    public virtual void JoyStickOnSound () 
    {
		if(NowButtenID == ECurrentButtenID.Sound){
		if(DelayTime(m_buttenPressTime,0.4f)){
			// Positive Y moves on to IsPhone, the slice blade entry, and negative Y moves back to
			// Music.
			if(GetInputJoystickNameNegative(EInputStringName.JoystickX.ToString(),0)){}
			else  if(GetInputJoystickNamePositive(EInputStringName.JoystickY.ToString(),0)){
						NowButtenID = ECurrentButtenID.IsPhone;
						}else if(GetInputJoystickNamePositive(EInputStringName.JoystickX.ToString(),0)){}
						else if(GetInputJoystickNameNegative(EInputStringName.JoystickY.ToString(),0)){
						NowButtenID = ECurrentButtenID.Music;
						}
					}

			OptionsPageLabel(10,m_soundButtonInfo);
			
			if(m_joyStickButtonDown && m_joyNum<1){
			m_joyNum++;
			GameOptionsManager.Singleton().EnableSound(!GameOptionsManager.Singleton().IsSoundEnabled());
			}
		}
    }

    public virtual void OnSliceBladeToggle()
    {
        GameOptionsManager.Singleton().EnableSliceBlade(PageToggle(m_sliceBladeToggleInfo,GameOptionsManager.Singleton().IsSliceBladeEnabled(),string.Empty));
        if(PageButton(m_sliceBladeButtonInfo))
        {
            GameOptionsManager.Singleton().EnableSliceBlade(!GameOptionsManager.Singleton().IsSliceBladeEnabled());
        }
    }

    public virtual void JoyStickOnSliceBlade () 
    {
		if(NowButtenID == ECurrentButtenID.IsPhone){
		if(DelayTime(m_buttenPressTime,0.4f)){
			// The IsPhone selection value belongs to this slice blade handler; positive Y moves to
			// ResetGame, and negative Y moves back to Sound.
			if(GetInputJoystickNameNegative(EInputStringName.JoystickX.ToString(),0)){}
			else  if(GetInputJoystickNamePositive(EInputStringName.JoystickY.ToString(),0)){
						NowButtenID = ECurrentButtenID.ResetGame;
						}else if(GetInputJoystickNamePositive(EInputStringName.JoystickX.ToString(),0)){}
						else if(GetInputJoystickNameNegative(EInputStringName.JoystickY.ToString(),0)){
						
						NowButtenID = ECurrentButtenID.Sound;
						}
					}

			OptionsPageLabel(10,m_sliceBladeButtonInfo);
			
			if(m_joyStickButtonDown && m_joyNum<1){
			m_joyNum++;
			GameOptionsManager.Singleton().EnableSliceBlade(!GameOptionsManager.Singleton().IsSliceBladeEnabled());
			}
		}
    }




}
