/*
 * Draws the main menu with Unity's immediate-mode GUI and turns button presses into scene changes
 * through SwitchLevelTrigger. Awake converts each button's position to device screen space once
 * and selects Play for joystick use. Each OnGUI pass draws the background, logo and buttons. When
 * IsTclPlatform is true, it also runs four joystick handlers that move NowButtenID along Play,
 * Tutorial, Options and Credits and act on the selected entry. Update latches Fire1 for the frame
 * and re-arms m_joyNum, so at most one joystick confirm goes through per frame even though OnGUI
 * runs several times.
 */
using UnityEngine;


[System.Serializable]
public class MainMenu:Page
{
    
    public Texture                      m_logoTexture;
    public Vector2                      m_logoPos;

    public HudInfo                      m_playButtonInfo;
    public string                       m_firstTimePlayLevel;
    public string                       m_normalPlayLevel;

    public HudInfo                      m_tutorialButtonInfo;
    public string                       m_tutorialLevel;

    public HudInfo                      m_optionsButtonInfo;
    public string                       m_optionsLevel;

    public HudInfo                      m_creditsButtonInfo;
    public string                       m_creditsLevel;

    public string                       m_defaultActorName = "Kato";
    
    public HudInfo                      m_levelChooseButtonInfo;
    public string                       m_levelChooseLevel;

    public HudInfo                      m_facebookButtonInfo;
    public string                       m_facebookUrl;


    public HudInfo                      m_companyButtonInfo;
    public string                       m_companyUrl;

    public HudInfo                      m_QuitButtonInfo;

    /// <summary>
    /// Joystick selection; set to Play in Awake and changed afterwards only by the four JoyStickOn
    /// handlers.
    /// </summary>
    public ECurrentButtenID                 NowButtenID;
    /// <summary>
    /// True only in frames where Fire1 went down; the joystick handlers read it during that frame's
    /// OnGUI calls.
    /// </summary>
    bool m_joyStickButtonDown = false;
    bool m_joyStickBack = false;
    public ButtenPressTime                  m_buttenPressTime;

    /// <summary>
    /// Count of joystick confirms handled since the last Update; a handler acts only while this is
    /// below 1.
    /// </summary>
    public int                          m_joyNum=0;

    public virtual void Awake() 
    {
		NowButtenID = ECurrentButtenID.Play;

        // Each position is overwritten in place with its converted value, so OnGUI draws with the
        // converted values; the logo is not converted here and is scaled in OnLogo instead.
        m_playButtonInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_playButtonInfo.position);
        m_tutorialButtonInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_tutorialButtonInfo.position);
        m_optionsButtonInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_optionsButtonInfo.position);
        m_creditsButtonInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_creditsButtonInfo.position);
        m_facebookButtonInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_facebookButtonInfo.position);
        m_companyButtonInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_companyButtonInfo.position);
        m_QuitButtonInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_QuitButtonInfo.position);
        m_levelChooseButtonInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_levelChooseButtonInfo.position);

		
    }

    public virtual void Update () 
    {
		// OnGUI can run several times per frame while Fire1's down state lasts the whole frame.
		// Clearing m_joyNum here, and having each confirm increment it, keeps one press from
		// firing a level switch on every OnGUI pass.
		if(m_joyNum>=1)m_joyNum=0;
			if(Input.GetButtonDown(EInputStringName.Fire1.ToString())){m_joyStickButtonDown = true;
			}else{m_joyStickButtonDown = false;}
    }
    
    public override void OnGUI()
    {
        OnBackground();
        OnLogo();
        OnPlayButton();
        OnTutorialButtonInfo();
        OnOptionsButton();
        OnCreditsButton();
        OnLevelChooseButton();
        OnCompanyButton();
        OnQuitButton();
        // Joystick handling runs after the clickable buttons and only when IsTclPlatform is true.
        // Each handler does nothing unless NowButtenID matches its entry. Level choose, company
        // and quit have no joystick handler, so the stick cannot select them.
        if(IsTclPlatform()){JoyStickOnPlay();JoyStickOnTutorial();JoyStickOnOptions();JoyStickOnCredits();}
    }
    
    public virtual void OnLogo()
    {
        // Only the position is scaled by the screen size factor; width and height stay the
        // texture's pixel size. For example, m_logoPos (100, 50) with factor (1.5, 1.2) draws at
        // (150, 60).
        GUI.DrawTexture(new Rect(m_logoPos.x*UiManager.Singleton().GetScreenSizeFactor().x,
                                m_logoPos.y*UiManager.Singleton().GetScreenSizeFactor().y,
                                m_logoTexture.width,
                                m_logoTexture.height),
                                m_logoTexture,ScaleMode.ScaleAndCrop,true);
    }

    public virtual void OnQuitButton ()
    {

        if (PageButton(m_QuitButtonInfo))
        {
            Debug.Log("QUIT");
            // Application.Quit has no effect in the editor, so this path only takes effect in a
            // built player.
            Application.Quit();
        }
    }

    public virtual void OnPlayButton()
    {
        if(PageButton(m_playButtonInfo))
        {
            // On a first run the menu goes straight to m_firstTimePlayLevel without loading
            // anything. Otherwise it sets single-player, sets the actor stored under
            // m_lastPlayedActor for slot 0 and calls Load before switching to m_normalPlayLevel.
            GameManager.Singleton().CheckFirstRunGame();
            if(GameManager.Singleton().IsFirstTimeRunGame())
            {
                SetEnabled(false);
                SwitchLevelTrigger.SwitchLevel(m_firstTimePlayLevel,string.Empty,true);
            }
            else 
            {
                GameManager.Singleton().SetPlayerCount(1);
                GameManager.Singleton().SetActor(PreviewLabs.PlayerPrefs.GetString("m_lastPlayedActor"),0);
                GameManager.Singleton().Load();
                SetEnabled(false);
                SwitchLevelTrigger.SwitchLevel(m_normalPlayLevel,string.Empty,true);
            }
        }
    }

    public virtual void JoyStickOnPlay () 
    {
        if(NowButtenID == ECurrentButtenID.Play)
        {
            // Movement is read only when DelayTime on the shared m_buttenPressTime allows it. X
            // input is checked first and, when present, blocks any Y change; here only positive Y
            // changes the selection, moving it to Tutorial.
            if(DelayTime(m_buttenPressTime,0.4f))
            {
                if(GetInputJoystickNameNegative(EInputStringName.JoystickX.ToString(),0)){}
                else  if(GetInputJoystickNamePositive(EInputStringName.JoystickY.ToString(),0)){NowButtenID = ECurrentButtenID.Tutorial;}
                else if(GetInputJoystickNameNegative(EInputStringName.JoystickX.ToString(),0)){}
                else if(GetInputJoystickNamePositive(EInputStringName.JoystickY.ToString(),0))
                {
                }

            }
            // Draws through OptionsPageLabel with the Play button's layout on every pass while
            // Play is selected.
            OptionsPageLabel(10,m_playButtonInfo);

            // Repeats OnPlayButton's flow, so any change to how play starts has to be made in both
            // places.
            if(m_joyStickButtonDown && m_joyNum<1){
			m_joyNum++;
            GameManager.Singleton().CheckFirstRunGame();
            if(GameManager.Singleton().IsFirstTimeRunGame())
            {
                SetEnabled(false);
                SwitchLevelTrigger.SwitchLevel(m_firstTimePlayLevel,string.Empty,true);
            }
            else 
            {
                GameManager.Singleton().SetPlayerCount(1);
                GameManager.Singleton().SetActor(PreviewLabs.PlayerPrefs.GetString("m_lastPlayedActor"),0);
                GameManager.Singleton().Load();
                SetEnabled(false);
                SwitchLevelTrigger.SwitchLevel(m_normalPlayLevel,string.Empty,true);
            }



            }
        }
    }

    public virtual void OnTutorialButtonInfo()
    {
        if(PageButton(m_tutorialButtonInfo))
        {
            SetEnabled(false);
            SwitchLevelTrigger.SwitchLevel(m_tutorialLevel,string.Empty,true);
        }
    }

    public virtual void JoyStickOnTutorial () 
    {
        if(NowButtenID == ECurrentButtenID.Tutorial)
        {
            // Positive Y moves on to Options, and negative Y moves back to Play.
            if(DelayTime(m_buttenPressTime,0.4f))
            {
                if(GetInputJoystickNameNegative(EInputStringName.JoystickX.ToString(),0)){}
                else  if(GetInputJoystickNamePositive(EInputStringName.JoystickY.ToString(),0)){NowButtenID = ECurrentButtenID.Options;}
                else if(GetInputJoystickNamePositive(EInputStringName.JoystickX.ToString(),0)){}
                else if(GetInputJoystickNameNegative(EInputStringName.JoystickY.ToString(),0)){NowButtenID = ECurrentButtenID.Play;}
            }

            OptionsPageLabel(10,m_tutorialButtonInfo);
            
            if(m_joyStickButtonDown && m_joyNum<1)
            {
                m_joyNum++;
                SetEnabled(false);
                SwitchLevelTrigger.SwitchLevel(m_tutorialLevel,string.Empty,true);
            }
        }
    }

    public virtual void OnOptionsButton()
    {
        if(PageButton(m_optionsButtonInfo))
        {
            SetEnabled(false);
            SwitchLevelTrigger.SwitchLevel(m_optionsLevel,string.Empty,true);
        }
    }

    public virtual void JoyStickOnOptions () 
    {
        if(NowButtenID == ECurrentButtenID.Options)
        {
            if(DelayTime(m_buttenPressTime,0.4f))
            {
                // Positive Y moves on to Credits, and negative Y moves back to Tutorial.
                if(GetInputJoystickNameNegative(EInputStringName.JoystickX.ToString(),0)){}
                else  if(GetInputJoystickNamePositive(EInputStringName.JoystickY.ToString(),0)){NowButtenID = ECurrentButtenID.Credits;}
                else if(GetInputJoystickNamePositive(EInputStringName.JoystickX.ToString(),0)){}
                else if(GetInputJoystickNameNegative(EInputStringName.JoystickY.ToString(),0)){NowButtenID = ECurrentButtenID.Tutorial;}
            }

            OptionsPageLabel(10,m_optionsButtonInfo);
            
            if(m_joyStickButtonDown && m_joyNum<1)
            {
                m_joyNum++;
                SetEnabled(false);
                SwitchLevelTrigger.SwitchLevel(m_optionsLevel,string.Empty,true);
            }
        }
    }

    public virtual void OnCreditsButton()
    {
        if(PageButton(m_creditsButtonInfo))
        {
            SetEnabled(false);
            SwitchLevelTrigger.SwitchLevel(m_creditsLevel,string.Empty,true);
        }
    }

    public virtual void JoyStickOnCredits () 
    {
        if(NowButtenID == ECurrentButtenID.Credits)
        {
            if(DelayTime(m_buttenPressTime,0.4f))
            {
                // Credits ends the chain: only negative Y changes the selection, back to Options.
                if(GetInputJoystickNameNegative(EInputStringName.JoystickX.ToString(),0)){}
                else  if(GetInputJoystickNamePositive(EInputStringName.JoystickY.ToString(),0)){}
                else if(GetInputJoystickNamePositive(EInputStringName.JoystickX.ToString(),0)){}
                else if(GetInputJoystickNameNegative(EInputStringName.JoystickY.ToString(),0)){NowButtenID = ECurrentButtenID.Options;}
            }

            OptionsPageLabel(10,m_creditsButtonInfo);
            
            if(m_joyStickButtonDown && m_joyNum<1)
            {
                m_joyNum++;
                SetEnabled(false);
                SwitchLevelTrigger.SwitchLevel(m_creditsLevel,string.Empty,true);
            }
        }
    }

    public virtual void OnCompanyButton()
    {
        if(PageButton(m_companyButtonInfo))
        {
            // Opens m_companyUrl through the platform's URL handler; the menu stays enabled and no
            // level switch happens.
            Application.OpenURL(m_companyUrl);
        }
    }

    public virtual void OnLevelChooseButton()
    {
        if(PageButton(m_levelChooseButtonInfo))
        {
            SetEnabled(false);
            SwitchLevelTrigger.SwitchLevel(m_levelChooseLevel,string.Empty,true);
        }
    }

}
