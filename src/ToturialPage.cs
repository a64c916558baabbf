/*
 * Shows a row of tutorial slides placed m_toturialsOffset apart inside a clipped group. Changing
 * the slide sets a target start position, which UpdateStartPosition approaches at
 * m_toturialMoveSpeed per second. Swipes, the left and right buttons, and joystick turn flags (set
 * fresh by JoyStickTurn at the start of each OnGUI) all go through ChangeTutorial, which clamps
 * the slide index. Awake converts the layout to device coordinates. Back and Next switch to the
 * configured levels, and the continue button appears once the last slide is reached.
 */
using UnityEngine;

/// <summary>
/// Describes one slide. Text positions are relative to the slide's origin, because OnToturialTexts
/// adds the slide's position.
/// </summary>
[System.Serializable]
public class ToturialInfo
{
	public Texture m_texture;
	public HudInfo[] m_texts;
}
[System.Serializable]
public class Toturial : Page {

	public bool m_useBackButton;
	public HudInfo m_backButtonInfo;

	public string m_backLevel;

	public bool m_useContinueButton;
	public HudInfo m_continueButtonInfo;
	public string m_continueLevel;

	public Vector2 m_titlePosition;
	public Texture m_title;

	public HudInfo m_leftButtonInfo;
	public HudInfo m_rightButtonInfo;

	public Vector2 toturialGroupPosition;
	/// <summary>
	/// Used as the width and height of the group and of the touch area. It is converted with
	/// ConvertToDeviceScreenPosition in the same way as a position.
	/// </summary>
	public Vector2 toturialGroupScale;
	public ToturialInfo[] m_toturials;

	/// <summary>
	/// Slide i is drawn at the current start plus i times this offset. For example, with offset
	/// (600,0) and current slide 2, the target start is m_startPosition minus (1200,0), which puts
	/// slide 2 at m_startPosition.
	/// </summary>
	public Vector2 m_toturialsOffset;

	public float m_toturialMoveSpeed;
	public Vector2 m_startPosition;

	public bool m_showContinueButton;

	int m_currentToturial;

	Vector2 m_currentStartPosition;
	Vector2 m_targetStartPosition;
	
	bool m_turnLeft;
	bool m_turnRight;
	/// <summary>
	/// Ensures that each touch turns at most one slide.
	/// </summary>
	bool m_touchTurned;
	bool m_joyStickBack;
	bool m_joyStickNext;
	public ButtenPressTime m_buttenPressTime;
	/// <summary>
	/// Ends with slide 0 and no slide animation pending.
	/// </summary>
	public virtual void Awake()
	{
		m_backButtonInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_backButtonInfo.position);
		m_leftButtonInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_leftButtonInfo.position);
		m_rightButtonInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_rightButtonInfo.position);
		m_continueButtonInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_continueButtonInfo.position);
		
		m_startPosition = UiManager.Singleton().ConvertToDeviceScreenPosition(m_startPosition);
		m_titlePosition = UiManager.Singleton().ConvertToDeviceScreenPosition(m_titlePosition);
		
		toturialGroupPosition = UiManager.Singleton().ConvertToDeviceScreenPosition(toturialGroupPosition);
		toturialGroupScale = UiManager.Singleton().ConvertToDeviceScreenPosition(toturialGroupScale);
		
		m_toturialsOffset = UiManager.Singleton().ConvertToDeviceScreenPosition(m_toturialsOffset);
		
		for (int i = 0; i < m_toturials.Length; i++)
		{
			for (int j = 0; j < m_toturials[i].m_texts.Length; j++)
				m_toturials[i].m_texts[j].position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_toturials[i].m_texts[j].position);
		}
		
		m_currentToturial = 0;
		m_currentStartPosition = m_startPosition;
		m_targetStartPosition  = m_currentStartPosition;
	}
	public virtual void Update()
	{
		UpdateTouch();
		UpdateStartPosition();

		if (Input.GetButtonDown(EInputStringName.Back.ToString()))
			m_joyStickBack = true;
		else
			m_joyStickBack = false;
			
		if (Input.GetButtonDown(EInputStringName.Next.ToString()))
			m_joyStickNext = true;
		else
			m_joyStickNext = false;
		
	}
	
	/// <summary>
	/// Inclusive box test against the tutorial group's screen rectangle, in GUI coordinates (origin
	/// top-left).
	/// </summary>
	public virtual bool IsInValidBoundary(Vector2 pos)
	{
		bool flag = (pos.x >= toturialGroupPosition.x);
		if (flag)
		{
			flag = (pos.x <= toturialGroupPosition.x + toturialGroupScale.x);
		}
		if (flag)
		{
			flag = (pos.y >= toturialGroupPosition.y);
		}
		if (flag)
		{
			flag = (pos.y <= toturialGroupPosition.y + toturialGroupScale.y);
		}
		return flag;
	}
	
	/// <summary>
	/// Only single touches are handled, and m_touchTurned is reset on Began even outside the area.
	/// Y is flipped to GUI coordinates. A turn happens only while no slide is animating. A
	/// rightward or zero delta goes back one slide, and a leftward delta goes forward.
	/// </summary>
	public virtual void UpdateTouch()
	{
		if (Input.touchCount != 1)
		{
			return;
		}
		Touch touch = Input.touches[0];
		if (touch.phase == TouchPhase.Began)
			m_touchTurned = false;
		if (!IsInValidBoundary(new Vector2(touch.position.x, Screen.height - touch.position.y)))
		{
			return;
		}
		if (touch.phase == TouchPhase.Moved && !m_touchTurned && m_targetStartPosition == m_currentStartPosition)
		{
			m_touchTurned = true;
			if (touch.deltaPosition.x >= 0)
			{
				ChangeTutorial(-1);
			}
			else
			{
				ChangeTutorial(1);
			}
		}
	}
	
	/// <summary>
	/// Moves toward the target by speed times deltaTime. It snaps to the target when the step would
	/// pass it. For example, with 100 px to go, speed 1000 and dt 0.016, each step is 16 px, and
	/// the frame with 4 px left snaps.
	/// </summary>
	public virtual void UpdateStartPosition()
	{
		if (m_targetStartPosition == m_currentStartPosition)
		{
			return;
		}
		Vector2 toTarget = (m_targetStartPosition - m_currentStartPosition);
		Vector2 step = toTarget.normalized * m_toturialMoveSpeed * Time.deltaTime;
		if (Mathf.Abs(step.magnitude) <= Mathf.Abs(toTarget.magnitude))
		{
			m_currentStartPosition = m_currentStartPosition + step;
			return;
		}
		m_currentStartPosition = m_targetStartPosition;
	}
	/// <summary>
	/// JoyStickTurn runs first so that OnLeftButton and OnRightButton read the turn flags for this
	/// call. The continue check comes after OnRightButton, which may have just set it.
	/// </summary>
	public override void OnGUI()
	{
		JoyStickTurn();
		OnBackground();

		GUI.DrawTexture(new Rect(m_titlePosition.x, m_titlePosition.y, m_title.width*UiManager.Singleton().GetScreenSizeFactor().x, m_title.height*UiManager.Singleton().GetScreenSizeFactor().y), m_title,ScaleMode.StretchToFill, true);
	
		OnBackButton();
		OnLeftButton();
		OnRightButton();
		OnToturials();
		if (m_showContinueButton)
			OnContinueButton();
	}
	public override void OnBackButton()
	{
		if (!m_useBackButton)
		{
			return;
		}
		if (PageButton(m_backButtonInfo) || m_joyStickBack )
		{
            Debug.Log(m_joyStickBack);
			SetEnabled(false);
			SwitchLevelTrigger.SwitchLevel(m_backLevel,string.Empty,true,0,false);
		}
	}
	/// <summary>
	/// Needs both m_useContinueButton and m_showContinueButton.
	/// </summary>
	public virtual void OnContinueButton()
	{
		if (!m_useContinueButton)
		{
			return;
		}
		if (PageButton(m_continueButtonInfo) || m_joyStickNext)
		{
			SetEnabled(false);
			SwitchLevelTrigger.SwitchLevel(m_continueLevel,string.Empty,true,0,false);
		}
	}
	
	/// <summary>
	/// The flags are cleared on every call and set only when DelayTime with 0.4 seconds passes.
	/// Left takes priority. A negative Y deflection suppresses a right turn, and positive Y does
	/// nothing.
	/// </summary>
	public virtual void JoyStickTurn()
	{
		m_turnLeft = false;
		m_turnRight = false;

		if (DelayTime(m_buttenPressTime,0.4f))
		{
			if (GetInputJoystickNameNegative(EInputStringName.JoystickX.ToString(), 0))
			{
				m_turnLeft = true;
			}
			else
			{
				if (GetInputJoystickNameNegative(EInputStringName.JoystickY.ToString(), 0))
				{
					return;
				}
				if (GetInputJoystickNamePositive(EInputStringName.JoystickX.ToString(), 0))
				{
					m_turnRight = true;
				}
				else if (GetInputJoystickNamePositive(EInputStringName.JoystickY.ToString(), 0))
				{
				}
			}
		}

	}
	
	/// <summary>
	/// Hidden on the first slide. Its size comes from the custom style's background texture times
	/// the screen factor.
	/// </summary>
	public virtual void OnLeftButton()
	{
		if (m_currentToturial <= 0)
		{
			return;
		}
		if (PageButton(m_leftButtonInfo, 
		               new Rect(m_leftButtonInfo.position.x
		                        ,m_leftButtonInfo.position.y
		                        ,m_customSkin.customStyles[m_leftButtonInfo.customStyleIndex].normal.background.width*UiManager.Singleton().GetScreenSizeFactor().x
		                        ,m_customSkin.customStyles[m_leftButtonInfo.customStyleIndex].normal.background.height*UiManager.Singleton().GetScreenSizeFactor().y))||m_turnLeft )
		{
			ChangeTutorial(-1);
		}
		
	}

	/// <summary>
	/// On the last slide this button is hidden and continue becomes visible.
	/// </summary>
	public virtual void OnRightButton()
	{
		if (m_currentToturial >= m_toturials.Length-1)
		{
			m_showContinueButton = true;

			return;
		}
		if (PageButton(m_rightButtonInfo,
		               new Rect(m_rightButtonInfo.position.x
		                        ,m_rightButtonInfo.position.y
		                        ,m_customSkin.customStyles[m_rightButtonInfo.customStyleIndex].normal.background.width*UiManager.Singleton().GetScreenSizeFactor().x
		                        ,m_customSkin.customStyles[m_rightButtonInfo.customStyleIndex].normal.background.height*UiManager.Singleton().GetScreenSizeFactor().y))
		    ||m_turnRight)
		{
			ChangeTutorial(1);
		}
	}
	
	/// <summary>
	/// For example, with 3 slides at index 2, adding 1 gives 3, which clamps to 2, so the target
	/// stays the same.
	/// </summary>
	public virtual void ChangeTutorial(int deltaValue)
	{
		m_currentToturial+=deltaValue;
		if (m_currentToturial>=m_toturials.Length)
		{
			m_currentToturial = m_toturials.Length-1;
		}
		else if (m_currentToturial<0)
		{
			m_currentToturial = 0;
		}
		m_targetStartPosition = m_startPosition - m_toturialsOffset*m_currentToturial;
	}
	
	/// <summary>
	/// Every slide is drawn each call, and the group clips whatever falls outside the area.
	/// </summary>
	public virtual void OnToturials()
	{
		GUI.BeginGroup(new Rect(toturialGroupPosition.x,toturialGroupPosition.y,toturialGroupScale.x,toturialGroupScale.y));
		for (int i = 0; i < m_toturials.Length; i++)
		{
			GUI.DrawTexture(new Rect(m_currentStartPosition.x+i*m_toturialsOffset.x,
			                         m_currentStartPosition.y+i*m_toturialsOffset.y,
			                         m_toturials[i].m_texture.width*UiManager.Singleton().GetScreenSizeFactor().x, 
			                         m_toturials[i].m_texture.height*UiManager.Singleton().GetScreenSizeFactor().y),m_toturials[i].m_texture);
			OnToturialTexts(m_toturials[i].m_texts, m_currentStartPosition + i*m_toturialsOffset);
		}
		GUI.EndGroup();
	}

	/// <summary>
	/// The colour is reset to white afterward so that later GUI drawing is not tinted.
	/// </summary>
	public virtual void OnToturialTexts(HudInfo[] texts, Vector2 slidePosition)
	{
		GUI.color = Color.black;
		for (int i = 0; i < texts.Length; i++)
		{
			PageText(texts[i], slidePosition + texts[i].position);

		}
		GUI.color = Color.white;
	}
}
