/*
 * Draws a pause overlay with a fixed Pause label and two buttons styled from m_customSkin. Both
 * buttons call SceneManager.StopGame(false) and disable this page. Back then shows m_prePage,
 * while MainMenu switches to the level named MainMenu and passes the current level's name.
 */
using UnityEngine;

[System.Serializable]
public class PausePage:Page
{
    public HudInfo                      m_textInfo;
    public HudInfo                      m_backButtonInfo;
    public HudInfo                      m_mainMenuButtonInfo;
    public string                       m_mainMenu;
    
    virtual public void Awake() 
    {
        m_backButtonInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_backButtonInfo.position);
        m_textInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_textInfo.position);
        m_mainMenuButtonInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_mainMenuButtonInfo.position);
    }
    
   
    override public void OnGUI()
    {
        OnText();
        OnBackButton();
        OnMainMenuButtonButton();
    }
    
    virtual public void OnText()
    {
        // customStyleIndex must be a valid index into m_customSkin.customStyles for this label and
        // both buttons, or the draw throws.
        GUI.Label(GetRect(m_textInfo,m_customSkin),"Pause",m_customSkin.customStyles[m_textInfo.customStyleIndex]);
    }
    
    override public void OnBackButton()
    {
        if(GUI.Button(GetRect(m_backButtonInfo,m_customSkin),"Back",m_customSkin.customStyles[m_backButtonInfo.customStyleIndex]))
        {
            SceneManager.Singleton().StopGame(false);
            SwitchPageTo(m_prePage);
            SetEnabled(false);
        }
    }
    
    virtual public void OnMainMenuButtonButton()
    {
        if(GUI.Button(GetRect(m_mainMenuButtonInfo,m_customSkin),"MainMenu",m_customSkin.customStyles[m_mainMenuButtonInfo.customStyleIndex]))
        {
            SceneManager.Singleton().StopGame(false);
            SetEnabled(false);
            SwitchLevelTrigger.SwitchLevel("MainMenu",Application.loadedLevelName,true,0,true);
        }
    }
}
