/*
 * Lists level buttons set up in the editor and draws only those whose enabled flag is set. A click
 * on one prepares a one-player game before switching to that level, and the back button switches
 * to a configured level.
 */
using UnityEngine;

[System.Serializable]
public class LevelButtonInfo : HudInfo
{
	public string m_levelName;
	public bool enabled = true;
}
[System.Serializable]
public class LevelList : Page
{
	public LevelButtonInfo[] m_levelButtonInfos = null;
	
	public HudInfo m_backButtonInfo = null;
	public string m_backLevel;
	
	public virtual void Awake()
	{
		// Each button position is converted to device screen coordinates before any OnGUI call
		// draws it.
		for(var i = 0; i < m_levelButtonInfos.Length; i++)
		{
			m_levelButtonInfos[i].position = UiManager.Singleton()
				.ConvertToDeviceScreenPosition(m_levelButtonInfos[i].position);
		}
		m_backButtonInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_backButtonInfo.position);
	}
	
	public override void OnGUI()
	{
		for(var i = 0; i < m_levelButtonInfos.Length; i++)
			if(m_levelButtonInfos[i].enabled)
				OnLevelButton(m_levelButtonInfos[i]);
		OnBackButton();
	}
	
	public override void OnBackButton()
	{
		if(PageButton(m_backButtonInfo))
		{
			SetEnabled(false);
			SwitchLevelTrigger.SwitchLevel(m_backLevel, string.Empty, true, 0, false);
		}
	}
	
	public virtual void OnLevelButton(LevelButtonInfo info)
	{
		if(PageButton(info))
		{
			// The actor is read from the name saved under the "m_lastPlayedActor" preference and
			// placed in slot 0, and Load runs before the level switch starts.
			GameManager.Singleton().SetPlayerCount(1);
			GameManager.Singleton().SetActor(
				PreviewLabs.PlayerPrefs.GetString("m_lastPlayedActor"), 0);
			GameManager.Singleton().Load();
			SetEnabled(false);
			SwitchLevelTrigger.SwitchLevel(info.m_levelName, string.Empty, true, 0, false);
		}
	}
}
