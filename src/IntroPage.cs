/*
 * Shows an intro screen whose background fades in and which is left through a continue button or
 * the joystick Next button. Update advances the fade timer and samples Next each frame. OnGUI
 * reads both values.
 */
using UnityEngine;

[System.Serializable]
public class IntroPage : Page
{
	public HudInfo m_continueButtonInfo = null;
	public bool m_useNextPage = false;
	public string m_nextPage;
	public bool m_useNextLevel = false;
	public string m_nextLevel;
	public float m_fadeInTime = 1.0f;
	private float m_currentTimer = 0;
	private bool m_JoyStickNext = false;
	
	public virtual void Awake()
	{
		m_currentTimer = 0;
		m_continueButtonInfo.position = UiManager.Singleton()
			.ConvertToDeviceScreenPosition(m_continueButtonInfo.position);
	}
	
	public virtual void Update()
	{
		if(Input.GetButtonDown(EInputStringName.Next.ToString()))
			m_JoyStickNext = true;
		else
			m_JoyStickNext = false;
		
		m_currentTimer += Time.deltaTime;
	}
	
	public override void OnGUI()
	{
		if(m_currentTimer <= m_fadeInTime)
		{
			// Alpha grows linearly with elapsed time, so 0.25 s into a 1 s fade gives 0.25.
			var alpha = Mathf.Lerp(0, 1.0f, m_currentTimer / m_fadeInTime);
			var color = GUI.color;
			color.a = alpha;
			GUI.color = color;
		}
		
		OnBackground();
		
		var color2 = GUI.color;
		color2.a = 1;
		GUI.color = color2;
		
		OnContinueButton();
	}
	
	public virtual void OnContinueButton()
	{
		if(PageButton(m_continueButtonInfo) || m_JoyStickNext)
		{
			SetEnabled(false);
			// The next page takes priority when both flags are set, and with neither flag set the
			// page is only disabled.
			if(m_useNextPage)
				UiManager.Singleton().SwitchPage(this, m_nextPage);
			else if(m_useNextLevel)
				SwitchLevelTrigger.SwitchLevel(m_nextLevel, string.Empty, true, 0, false);
		}
	}
}
