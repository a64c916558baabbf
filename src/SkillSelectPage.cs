/*
 * Lets the player fill the main actor's active skill slots with skills whose property data is
 * chooseable and unlocked, using buttons or a joystick. Awake converts the configured positions to
 * device screen coordinates once. Start pauses the game through StopGame(true), and OnDisable
 * resumes it. Update turns joystick movement and button presses for the current frame into fields
 * that the GUI helpers read. OnSkillSelect draws the slots and candidate skills and edits the
 * actor's active skill list. Back and continue save the main actor's level and switch to
 * "UpgradeShop" or "Upgrade".
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Pairs a skill type with the texture shown in the candidate list (textureNormal) and in an active
/// slot (textureBeSelected). Lookups search linearly and the first match wins.
/// </summary>
[System.Serializable]
public class SkillTypeTexture
{
	public ESkillType skillType;
	public Texture textureNormal;
	public Texture textureBeSelected;
}
[System.Serializable]
public class SkillSelectPage : Page {
	public HudInfo m_backButtonInfo;
	public HudInfo m_continueButtonInfo;
	public string m_nextPage;
	public Vector2 m_skillSelectGroupPos;
	public Texture m_skillSelectBackground;
	
	/// <summary>
	/// Both arrays are converted in Awake. Active-list entries past m_activeSkillPosList.Length are
	/// ignored, and candidate positions left over after the available skills are drawn as locked.
	/// </summary>
	public Vector2[] m_skillPosList;
	public Vector2[] m_activeSkillPosList;
	public SkillTypeTexture[] m_skillTypeTextures;

	public Vector2 m_skillTitlePosition;
	public Texture m_skillTitle;
	public Texture m_emptySkillGrid;
	public Texture m_lockedSkill;
    /// <summary>
    /// Joystick cursor position in the range 0..4, recomputed every Update. It is also the
    /// m_skillPosList index where the pointer icon is drawn.
    /// </summary>
    public int m_joyStickNum =0;
    /// <summary>
    /// Persistent counter that JoyStickMoveNum steps by one and clamps to 0..4.
    /// </summary>
    public int m_textNum = 0;
    /// <summary>
    /// Index into the actor's property data array, set in Update from the cursor. OnSkillSelect
    /// treats that entry as the skill under the cursor.
    /// </summary>
    public int m_textNum2 = 0;
    /// <summary>
    /// Update resets this to 0 each frame, and both joystick assignment and removal require it
    /// below 1. As a result, repeated OnGUI calls within one frame apply at most one joystick edit.
    /// </summary>
    public int m_joyStickIndex = 0;
    public string m_joyStickTexName;
    public string m_joyStickTexOldName;
	public string m_joyStickIsActiveName;
	/// <summary>
	/// Passed to DelayTime to rate-limit cursor moves.
	/// </summary>
	public ButtenPressTime m_buttenPressTime;
	ControllableActor m_mainActor;

	/// <summary>
	/// Flags that last one frame, taken from GetButtonDown. Fire1 assigns the cursor skill, Jump
	/// removes it, and Back and Next act like the page buttons.
	/// </summary>
	bool m_joyStickButtonDown = false;
	bool m_joyStrickButtonSkillBackList = false;
	bool m_joyStickBack = false;
	bool m_joyStickNext = false;

	/// <summary>
	/// The actor is cached after the first successful lookup. While SceneManager returns null, this
	/// returns null and tries again on the next call.
	/// </summary>
	public virtual ControllableActor GetActor()
	{
		if (m_mainActor == null)
		{
			m_mainActor =  SceneManager.Singleton().GetMainActor();
		}
		return m_mainActor;
	}
	/// <summary>
	/// Calls StopGame(false) only when SceneManager.Singleton() evaluates true.
	/// </summary>
	public virtual void OnDisable()
	{
		if (SceneManager.Singleton())
			SceneManager.Singleton().StopGame(false);
		
		
	}
	/// <summary>
	/// Positions are converted in place, so each one must be converted only once. Awake running
	/// once per instance ensures this.
	/// </summary>
	public virtual void Awake()
	{
		m_backButtonInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_backButtonInfo.position);
		m_continueButtonInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_continueButtonInfo.position);
		m_skillSelectGroupPos = UiManager.Singleton().ConvertToDeviceScreenPosition(m_skillSelectGroupPos);
		
		for (int i = 0; i < m_skillPosList.Length; i++)
		{
			m_skillPosList[i] = UiManager.Singleton().ConvertToDeviceScreenPosition(m_skillPosList[i]);
		}
		for (int j = 0; j < m_activeSkillPosList.Length; j++)
		{
			m_activeSkillPosList[j] = UiManager.Singleton().ConvertToDeviceScreenPosition(m_activeSkillPosList[j]);
		}
	}
	
	public override void Start()
	{
		SceneManager.Singleton().StopGame(true);
	}
	
	public virtual void FixedUpdate()
	{

	}
	/// <summary>
	/// Maps cursor values 0,1,2,3,4 to data indices 5,6,10,11,12. For example, pushing right twice
	/// from 0 gives m_joyStickNum 2 and m_textNum2 10. Any other value leaves m_textNum2 unchanged.
	/// </summary>
	public virtual void Update()
	{
        m_joyStickNum = JoyStickMoveNum();
        if (m_joyStickNum == 0)
        {
            m_textNum2 = 5;

        }
        else if (m_joyStickNum == 1)
        {
            m_textNum2 = 6;

        }

        else if (m_joyStickNum == 2)
        {
            m_textNum2 = 10;

        }
        else if (m_joyStickNum == 3)
        {
            m_textNum2 = 11;

        }
        else if (m_joyStickNum == 4)
        {
            m_textNum2 = 12;

        }

        if (m_joyStickIndex >= 1)
        {
            m_joyStickIndex = 0;
        }

		if (Input.GetButtonDown(EInputStringName.Jump.ToString()))
			m_joyStrickButtonSkillBackList = true;
		else
			m_joyStrickButtonSkillBackList = false;
        if (Input.GetButtonDown(EInputStringName.Fire1.ToString()))
            m_joyStickButtonDown = true;
        else
            m_joyStickButtonDown = false;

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
	/// The title position is not converted in Awake. It is scaled here by the screen size factor,
	/// together with the texture size.
	/// </summary>
	public override void OnGUI()
	{
		OnBackground();
		
		GUI.DrawTexture(new Rect(m_skillTitlePosition.x*UiManager.Singleton().GetScreenSizeFactor().x,
		                         m_skillTitlePosition.y*UiManager.Singleton().GetScreenSizeFactor().y,
		                         m_skillTitle.width*UiManager.Singleton().GetScreenSizeFactor().x, 
		                         m_skillTitle.height*UiManager.Singleton().GetScreenSizeFactor().y),
		                m_skillTitle,ScaleMode.StretchToFill, true);
		OnSkillSelect();
		OnBackButton();
		OnContinueButton();
	}
	
	public override void OnBackButton()
	{
        // Disables the page, saves the main actor's level from its game data, then loads
        // "UpgradeShop".
        if (PageButton(m_backButtonInfo) || m_joyStickBack)
		{
			SetEnabled(false);

            SceneManager.Singleton().Save(GameManager.Singleton().GetGameData(GameManager.Singleton().GetMainActorId()).m_level);
			SwitchLevelTrigger.SwitchLevel("UpgradeShop",string.Empty,true,0,false);
		}
	}
	public virtual void OnContinueButton()
	{
        // Same sequence as the back button, but it loads "Upgrade".
        if (PageButton(m_continueButtonInfo) || m_joyStickNext)
		{
			SetEnabled(false);
            SceneManager.Singleton().Save(GameManager.Singleton().GetGameData(GameManager.Singleton().GetMainActorId()).m_level);
			SwitchLevelTrigger.SwitchLevel("Upgrade",string.Empty,true,0,false);
		}
	}
	/// <summary>
	/// Returns null when the type has no entry, and callers then skip drawing that skill.
	/// </summary>
	public virtual Texture GetActiveSkillTexture(ESkillType skillType)
	{
		for (int i = 0; i < m_skillTypeTextures.Length; i++)
		{
			if (skillType == m_skillTypeTextures[i].skillType)
			{
				return m_skillTypeTextures[i].textureBeSelected;
			}
		}
		return null;
	}
	public virtual Texture GetNormalSkillTexture(ESkillType skillType)
	{
		for (int i = 0; i < m_skillTypeTextures.Length; i++)
		{
			if (skillType == m_skillTypeTextures[i].skillType)
			{
				return m_skillTypeTextures[i].textureNormal;
			}
		}
		return null;
	}

	/// <summary>
	/// Only list positions below m_activeSkillPosList.Length are checked. A skill stored in a
	/// position that has no on-screen slot counts as absent.
	/// </summary>
	public virtual bool IsInList(List<ESkillType> activeSkillList,ESkillType skillType)
	{
		for (int i = 0; i < activeSkillList.Count; i++)
		{
			if (i < m_activeSkillPosList.Length && activeSkillList[i]==skillType)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Returns -1 when every visible slot is filled. For example, [A, Invalid, B] with three slot
	/// positions returns 1.
	/// </summary>
	public virtual int FindFirstInvalidIndexInlist(List<ESkillType> activeSkillList)
	{
		for (int i = 0; i < activeSkillList.Count; i++)
		{
			if (i < m_activeSkillPosList.Length && activeSkillList[i]==ESkillType.Invalid)
			{
				return i;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Works in four passes inside one GUI group. It draws the active slots, draws candidate skills
	/// plus joystick assignment, runs joystick removal, and fills the unused candidate positions
	/// with locked tiles.
	/// </summary>
	public virtual void OnSkillSelect()
	{
		// Without an actor nothing is drawn, not even the group.
		if (GetActor()==null) return;

        
		
		GUI.skin = m_customSkin;
		GUI.BeginGroup(new Rect(m_skillSelectGroupPos.x,
		                        m_skillSelectGroupPos.y, 
		                        m_skillSelectBackground.width*UiManager.Singleton().GetScreenSizeFactor().x, 
		                        m_skillSelectBackground.height*UiManager.Singleton().GetScreenSizeFactor().y));

        string textName = null;
        // Collects the string form of each drawn active-slot texture. Later passes compare these
        // strings with the cursor skill's texture.
        List<string> names = new List<string>();
        Texture t= null;
            Texture n = null;
        for (int i = 0; i < GetActor().GetActiveSkillList().Count + 1; i++)
        {
            if (i < m_activeSkillPosList.Length && GetActor().GetActiveSkillList()[i] != ESkillType.Invalid)
            {
				t = GetActiveSkillTexture(GetActor().GetActiveSkillList()[i]);
                if (t != null)
                    names.Add(t.ToString());
				// Clicking an occupied slot empties it and clears m_joyStickTexName.
				if (t != null && GUI.Button(new Rect(m_activeSkillPosList[i].x, m_activeSkillPosList[i].y, t.width, t.height), t))
				{
					GetActor().SetActiveSkill(i,ESkillType.Invalid);
					m_joyStickTexName = string.Empty;
					AudioManager.Singleton().PlayButtonAudio();
				}
            }
			else if (i < m_activeSkillPosList.Length)
				GUI.Label(new Rect(m_activeSkillPosList[i].x, m_activeSkillPosList[i].y, m_emptySkillGrid.width, m_emptySkillGrid.height), m_emptySkillGrid);
        }

        ControllableActorPropertyData[] datas = GetActor().GetAllPropertyData();

        int index = 0;
        string textSkill = null;
        string textSkillOld = null;

		
		// index counts only the skills that are shown, so visible skills fill the candidate
		// positions in order. The loop stops once every position is used.
		for (int i = 0; i < datas.Length && index < m_skillPosList.Length; i++)
		{
			
			if (datas[i].skillType != ESkillType.Invalid && datas[i].chooseable && !datas[i].IsLocked())
			{
                // Skills that are already active are drawn disabled, so they cannot be added
                // twice.
                if (IsInList(GetActor().GetActiveSkillList(), datas[i].skillType))
                    GUI.enabled = false;
                else
                    GUI.enabled = true;
                    t = GetNormalSkillTexture(datas[i].skillType);
                    int freeSlot = FindFirstInvalidIndexInlist(GetActor().GetActiveSkillList());
				    // The button is drawn even when no slot is free; the click only takes effect
				    // when freeSlot is 0 or greater.
				    if (t != null && GUI.Button(new Rect(m_skillPosList[index].x, m_skillPosList[index].y, t.width, t.height), t)
                        && freeSlot >= 0)
				    {
					    GetActor().SetActiveSkill(freeSlot
					                              ,datas[i].skillType);
					    AudioManager.Singleton().PlayButtonAudio();
				    }
                    if (t != null)
                        GUI.Label(new Rect(m_skillPosList[m_joyStickNum].x, m_skillPosList[m_joyStickNum].y,
                                        t.width, t.height), m_fingerIcon);

                   // Reads the cursor skill's texture from datas[m_textNum2], whatever the loop's
                   // i is.
                   n = GetNormalSkillTexture(datas[m_textNum2].skillType);
                

                // A cursor skill without a texture has no name, so it matches no active slot.
                m_joyStickTexOldName = n != null ? n.ToString() : null;

                // Compares seven-character slices taken at fixed offsets of the cursor texture's
                // string and of each active texture's string. On a match, n is nulled, so Fire1
                // cannot add the skill again and the removal pass can act.
                for (int j = 0; m_joyStickTexOldName != null && j < names.Count; j++)
                {
                    textName = names[j];
                    textSkillOld = m_joyStickTexOldName.Substring(8, 7);
                    textSkill = textName.Substring(6, 7);
                    if (textSkillOld == textSkill)
                    {
                        n = null;
                    }
                }

                 if (m_joyStickButtonDown)
                {
                    // Refuses to assign when the cursor texture matches the last joystick
                    // assignment, when n is null, or when the cursor skill is not chooseable or is
                    // locked.
                    if (n != null && m_joyStickIndex < 1 && m_joyStickTexName != m_joyStickTexOldName && datas[m_textNum2].chooseable && !datas[m_textNum2].IsLocked())
                    {
                        m_joyStickTexName = n.ToString();
                        if (freeSlot >= 0)
                        {
                            m_joyStickIndex++;
                            m_joyStickIsActiveName = m_joyStickTexName;
                            GetActor().SetActiveSkill(freeSlot, datas[m_textNum2].skillType);

                        }
                    }
                }
				index++;
			}

		}
		
            // With Jump pressed and no joystick edit yet this frame, occupied slot i is emptied
            // when n was nulled above. cursorSkillInSlot is set when a slot's skill-type name
            // starts with the cursor slice. It is declared once for the whole pass.
            bool cursorSkillInSlot = false;
            for (int i = 0; m_joyStickTexOldName != null && i < GetActor().GetActiveSkillList().Count + 1 && i < m_activeSkillPosList.Length; i++)
			{
                if (GetActor().GetActiveSkillList()[i] != ESkillType.Invalid)
                {
					
                    for (int j = 0; j < names.Count; j++)
                    {
                        textName = names[j];
                        textSkillOld = m_joyStickTexOldName.Substring(8, 7);
                        textSkill = textName.Substring(6, 7);
                        if (GetActor().GetActiveSkillList()[i].ToString().Substring(0, 7) == m_joyStickTexOldName.Substring(8, 7))
                        {
                            cursorSkillInSlot = true;
                        }
                        if ((n == null && textSkillOld == textSkill && m_joyStrickButtonSkillBackList && m_joyStickIndex <1))
                        {
                            if (cursorSkillInSlot )
                            {
                                m_joyStickIndex++;
                                m_joyStickTexName = string.Empty;
                                GetActor().SetActiveSkill(i, ESkillType.Invalid);
                                AudioManager.Singleton().PlayButtonAudio();
                            }
                        }
                    }

                }
			}

		// Re-enables the GUI so that locked tiles are not greyed out.
		GUI.enabled = true;
        // For example, 8 positions with 5 shown skills leave 3 locked tiles.
        for (; index < m_skillPosList.Length; index++)
		{
			GUI.Label(new Rect(m_skillPosList[index].x, m_skillPosList[index].y, m_lockedSkill.width, m_lockedSkill.height),m_lockedSkill);
		}
		
		GUI.EndGroup();
	}

    /// <summary>
    /// Each step is gated by DelayTime with 0.2 seconds. Right moves up to 4 and left moves down to
    /// 0. Holding right from 3 gives 4 and then stays at 4. Because of short-circuiting, DelayTime
    /// is only called while that direction is held.
    /// </summary>
    public virtual int JoyStickMoveNum()
    {
		int value;
		if (GetInputJoystickNamePositive(EInputStringName.JoystickX.ToString(), 0) && DelayTime(m_buttenPressTime,0.2f))
		{
			if (m_textNum >= 4)
			{
				value = 4;
			}
			else
			{
				m_textNum++;
				value = m_textNum;
			}
		}
		else if (GetInputJoystickNameNegative(EInputStringName.JoystickX.ToString(), 0) && DelayTime(m_buttenPressTime,0.2f)){
			if (m_textNum <= 0)
			{
				value = 0;
			}
			else
			{
				m_textNum--;
				value = m_textNum;
			}
		}
		else
			value = m_textNum;
  
		return value;
    }


	
	
	
}
