using UnityEngine;

/// <summary>
/// The hub between levels: Start continues at the level saved in the main hero's data, Upgrade
/// opens the shop.
/// </summary>
[System.Serializable]
public class UpgradePage : Page {

	public HudInfo		m_startButtonInfo;
	public HudInfo		m_upgradeButtonInfo;
	public string		m_upgradeLevel;

	/// <summary>
	/// Positions are converted to device pixels once, at Awake.
	/// </summary>
	public virtual void Awake(){
		m_startButtonInfo.position= UiManager.Singleton().ConvertToDeviceScreenPosition(m_startButtonInfo.position);
		m_upgradeButtonInfo.position= UiManager.Singleton().ConvertToDeviceScreenPosition(m_upgradeButtonInfo.position);
	}

	public override void OnGUI(){
		OnBackground();
		if(PageButton(m_startButtonInfo)){
			SetEnabled(false);
			SwitchLevelTrigger.SwitchLevel(GameManager.Singleton().GetGameData(GameManager.Singleton().GetMainActorId()).m_level, string.Empty, true);
		}
		if(PageButton(m_upgradeButtonInfo)){
			SetEnabled(false);
			SwitchLevelTrigger.SwitchLevel(m_upgradeLevel, string.Empty, true);
		}
	}
}
