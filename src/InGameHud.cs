using UnityEngine;
using UnityScript.Lang;

////////
// GAME HUD for INGAME
////////

[System.Serializable]
public class InGameHud : Page
{

/////////
// Vars
/////////
	
	private ControllableActor		m_actor						= null;	// <= Character
	
	// HEAD //
	public HudInfo 						m_headIcoInfo 				= null;
	// HP //
	public Texture2D					m_hpBarTexture				= null;
	public HudInfo 						m_hpBarInfo 				= null;
	public Vector2						m_hpBarScale;
	public Color[]						m_hpBarColorList			= null;
	private Color						m_hpBarColor;
	private float						m_hpRaido					= 0;	// <= From 0 to 1
	private float						m_lengthRadio				= 0;
	private float						m_colorRadio				= 0;
	private int							m_colorIndex				= 0;
	//STAMINA
	public Texture2D					m_staminaBarTexture			= null;
	public HudInfo 						m_staminaBarInfo 			= null;
	public Vector2						m_staminaBarScale;
	public Color 						m_staminaColor;
	
	
	// SCORE //
	public HudInfo 						m_scoreBarInfo 				= null;
	private string						m_scoreStr;
	private int							m_scoreNum					= 0;
	
	// SPECIAL SKILL SCROLL //
	public HudInfo[]					m_twoSkillBarInfo			= null;
	public HudInfo[]					m_threeSkillBarInfo			= null;	
	public Texture						m_coolDownMaskTexture		= null;
	private float[]						m_coolDownTimer				= null;
	
	// PAUSE BUTTON //
	public HudInfo 						m_pauseButtonInfo 			= null;
	
	// ITEM BUTTON //
	public HudInfo 						m_itemButtonInfo 			= null;
	
	// TEXT TO WRITE BUTTEN/////
	public HudInfo 						m_textInfo 					= null;
	
	// BACK BUTTONG //
	public HudInfo 						m_backButtonInfo 			= null;
	
	// QIUT BUTTON //
	public HudInfo 						m_mainMenuButtonInfo		= null;
	public string						m_mainMenu;
	
	// DEATH //
	public HudInfo 						m_deathInfo					= null;
	
	// RETRY BUTTON //
	public HudInfo 						m_retryButtonInfo 			= null;
	
	// DEATH QIUT BUTTON //
	public HudInfo						m_deathQuitButtonInfo		= null;
	
	// HIT(combo) //
	public HudInfo						m_hitsComboInfo				= null;
	private int							m_lastHitsCombo				= 0;
	
	// LEVEL NAME //
	public HudInfo						m_levelNameInfo				= null;
	public HudInfo						m_levelDifficultyInfo		= null;
	public float						m_levelNameDisplayTime		= 5.0f;
	
	
	//////////
	//JOY STICK
	public Vector3						m_pFingerLeftPos			= new Vector3(0, 0, 0);
	public Vector3						m_pFingerRightPos			= new Vector3(0, 0, 0);
	public int							m_nFingerPos				= 1;	// 1 for left; 2 for right
	
	///////
	//
	[System.Serializable] public class LevelDifficutyText
	{ 
		public string[] 				text						= null;
	};
	
	public LevelDifficutyText[]			m_levelDifficutyTexts		= null;
	private float						m_levelNameDisplayTimer		= 0;
	
	// GO !!!!!!!!!! HUD
	public HudInfo						m_goHudInfo					= null;
	public float						m_goHudDisplayTime			= 12;
	public float						m_goHudFlickeringDeltaTime	= 0.15f;
	private float						m_goHudDisplayTimer			= 0;
	private float						m_goHudFlickeringDeltaTimer	= 0;

///////
//
	public SkillTypeTexture[]			m_skillTypeTextures			= null;
	
////////
// Controll the Second Special Bar
	public GameObject 					m_controlSkillActive		= null;

////////
// Controll Current Butten
	public ECurrentButtenID 			NowButtenID;	// <= Which Button is focused
	
////////
// Controll JoyStick Btten //
	public int							m_joyNum					= 0;
	private bool						m_joyStickPause				= false;
	private bool						m_joyStickBack				= false;
	private bool						m_joyStickNext				= false;
	private bool						m_joyStickHealthPot			= false;
	
	public ButtenPressTime				m_buttenPressTime			= null;
////////
// Counter HitsCombo
	private bool						m_hitsCombofaded			= true;
	private float						m_fadeOutTime				= 1.0f;

	private int							currentHitsCombo			= 0;
	
	private int 						m_pointFrame				= 0;
	private bool						m_pointPulsing				= false;
	
	public string[]						m_text						= null;// <= Control Pause UI Language
	private Vector2						m_scale						= new Vector2();
	
////////
// Constructer
	public InGameHud()
	{
		m_levelNameDisplayTime = 5;
		m_nFingerPos = 1;
		m_goHudDisplayTime = 12;
		m_goHudFlickeringDeltaTime = 0.15f;
		m_hitsCombofaded = true;
		m_fadeOutTime = 1;
		currentHitsCombo = m_lastHitsCombo;
	}
/////////
// Intialize Variable
	public virtual void Awake() 
	{
		m_scoreBarInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_scoreBarInfo.position); // <= Pos Exchange
		
		m_twoSkillBarInfo[0].position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_twoSkillBarInfo[0].position); // <= Pos Exchange
		m_twoSkillBarInfo[1].position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_twoSkillBarInfo[1].position); // <= Pos Exchange
		
		
		m_coolDownTimer = new float[m_twoSkillBarInfo.Length]; //<= New Length
		for(var i = 0; i < m_coolDownTimer.Length; i++)
			m_coolDownTimer[i] = 0;
		m_itemButtonInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_itemButtonInfo.position); // <= Pos Exchange
		
		m_backButtonInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_backButtonInfo.position); // <= Pos Exchange
		
		m_textInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_textInfo.position); // <= Pos Exchange
		
		m_mainMenuButtonInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_mainMenuButtonInfo.position); // <= Pos Exchange
		
		m_deathInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_deathInfo.position); // <= Pos Exchange
		
		m_retryButtonInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_retryButtonInfo.position); // <= Pos Exchange
		
		m_deathQuitButtonInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_deathQuitButtonInfo.position); // <= Pos Exchange
		
		m_levelNameInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_levelNameInfo.position); // <= Pos Exchange
		
		m_levelDifficultyInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_levelDifficultyInfo.position); // <= Pos Exchange
		
		m_goHudInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_goHudInfo.position); // <= Pos Exchange
		///////
		//
		transform.position = new Vector3(0.86f, 0.6f, 0); //  <= Position Parameter
	}
	
/////////
// Getter Normal User Interface Element
	public virtual Texture GetNormalSkillTexture(ESkillType skillType)
	{
		for(var i = 0; i < m_skillTypeTextures.Length; ++i)
			if(m_skillTypeTextures[i].skillType == skillType)
				return m_skillTypeTextures[i].textureNormal;
		return null;
	}
	
/////////
// Renderer HEAD Ico
	public virtual void OnHeadIcoHud()
	{
		GUI.Label( new Rect(m_headIcoInfo.position.x, 
		                   m_headIcoInfo.position.y,
		                   m_customSkin.customStyles[m_headIcoInfo.customStyleIndex].normal.background.width,
		                   m_customSkin.customStyles[m_headIcoInfo.customStyleIndex].normal.background.height), 
		           						string.Empty,
					   					m_customSkin.customStyles[m_headIcoInfo.customStyleIndex]);
	}
	
/////////
// Renderer HP_BAR
	public virtual void OnHpBar() // <= Texture2D Method
	{
		if(GetActor() == null) // <= There Is Not Actor 
			return; // <= Return NULL
		
		// The health ratio runs from 0 at no health to 1 at full; a max health of zero gives a
		// ratio that is not a finite number.
		m_hpRaido = UnityBuiltins.parseFloat(GetActor().GetHp()) / UnityBuiltins.parseFloat(GetActor().GetMaxHp());		// <= Compute HP
		m_lengthRadio = Mathf.Lerp(0, m_hpBarTexture.width, m_hpRaido);							// <= Compute HP
		// The colour ratio is the inverse of the health ratio, so full health picks the first
		// colour in the list and low health picks the later ones.
		m_colorRadio = Mathf.Lerp(1.0f, 0, m_hpRaido);											// <= Compute HP
		m_hpBarColor = Color.green;																// <= By Radio Changer Color
		
		if(m_hpBarColorList.Length > 0)
		{
			// The small offset keeps a ratio that lands just under a bucket edge from dropping a
			// bucket; with 4 colours and 50% health, 0.5 * 4 gives index 2.
			m_colorIndex = Mathf.FloorToInt((m_colorRadio + 0.0001f) * m_hpBarColorList.Length);	// <= By m_colorRadio
			// At zero health the ratio is 1 and the index equals the list length, so the clamp
			// pulls it back to the last colour.
			m_colorIndex = Mathf.Clamp(m_colorIndex, 0, m_hpBarColorList.Length - 1);			// <= Set Max Color Index
			m_hpBarColor = m_hpBarColorList[m_colorIndex];			// <= Get m_hpBarColor By m_colorIndex
		}
		// The bars are drawn at half alpha whenever the pause or death menu is showing.
		m_hpBarColor.a = ((SceneManager.Singleton().IsGamePaused() ||
		 SceneManager.Singleton().IsGameOver()) ? 0.5f : 1.0f);	// <= When Pause or Over the Gui.color.a change
		
		GUI.color = m_hpBarColor;      
         // The group is as wide as the health fraction, so it crops the full-width texture drawn
         // inside it instead of stretching it.
         GUI.BeginGroup(new Rect(m_hpBarInfo.position.x, m_hpBarInfo.position.y, m_lengthRadio, m_hpBarTexture.height));// <= Scale
         
         	GUI.DrawTexture( new Rect(0, 0, m_hpBarTexture.width, m_hpBarTexture.height),m_hpBarTexture);	// <= Draw HP texture
         
         GUI.EndGroup();
         
         // GUI.color applies to everything drawn after it in this frame, so it is reset to white
         // before the next element is drawn.
         GUI.color = Color.white;
	}
	
	public virtual void OnHpBar2() // <= Line Method
	{
		if(GetActor() == null) // <= There Is Not Actor 
			return; // <= Return NULL
		
		m_hpRaido = UnityBuiltins.parseFloat(GetActor().GetHp()) / UnityBuiltins.parseFloat(GetActor().GetMaxHp());		// <= Compute HP
		m_lengthRadio = Mathf.Lerp(0, m_hpBarScale.x, m_hpRaido);								// <= Compute HP
		m_colorRadio = Mathf.Lerp(1.0f, 0, m_hpRaido);											// <= Compute HP
		m_hpBarColor = Color.green;																// <= By Radio Changer Color
		
		if(m_hpBarColorList.Length > 0)
		{
			m_colorIndex = Mathf.FloorToInt((m_colorRadio + 0.0001f) * m_hpBarColorList.Length);	// <= By m_colorRadio
			m_colorIndex = Mathf.Clamp(m_colorIndex, 0, m_hpBarColorList.Length - 1);			// <= Set Max Color Index
			m_hpBarColor = m_hpBarColorList[m_colorIndex];			// <= Get m_hpBarColor By m_colorIndex
		}

		GuiDrawLine.lineTex = m_hpBarTexture;		// <= Get HP Bar Texture
		// A zero length skips the line draw completely, so an empty bar draws nothing.
		if(m_lengthRadio != 0){		
			m_hpBarColor.a = ((SceneManager.Singleton().IsGamePaused() ||
			 SceneManager.Singleton().IsGameOver()) ? 0.5f : 1.0f);	// <= When Pause or Over the Gui.color.a change
		
			GuiDrawLine.DrawLine(m_hpBarInfo.position, new Vector2((m_hpBarInfo.position.x + m_lengthRadio), m_hpBarInfo.position.y), m_hpBarColor, m_hpBarScale.y);
			// <= DrawLine
		}
	}
	
/////////
// Renderer STAMINA_BAR
	public virtual void OnStaminaBar()	// <= Texture2D Method
	{
		if(GetActor() == null) // <= Have Not Actor
			return ; // <= return
			
		// The same cropping scheme as the health bar; a max stamina of zero gives a width that is
		// not a finite number.
		m_lengthRadio = Mathf.Lerp(0, m_staminaBarTexture.width, UnityBuiltins.parseFloat(GetActor().GetStamina()) / UnityBuiltins.parseFloat(GetActor().GetMaxStamina()));
		// <= Compute Stamina
		
		m_staminaColor.a = ((SceneManager.Singleton().IsGamePaused() ||
		 SceneManager.Singleton().IsGameOver()) ? 0.5f : 1.0f);	// <= When Pause or Over the Gui.color.a change
		GUI.color = m_staminaColor;		
		
         GUI.BeginGroup(new Rect(m_staminaBarInfo.position.x, m_staminaBarInfo.position.y, m_lengthRadio, m_staminaBarTexture.height));// <= Scale
         
         	GUI.DrawTexture( new Rect(0, 0, m_staminaBarTexture.width, m_staminaBarTexture.height),m_staminaBarTexture);	// <= Draw Stamina texture
         
         GUI.EndGroup();
         
         GUI.color = Color.white;
	}
	
	public virtual void OnStaminaBar2()	// <= Line Method
	{
		if(GetActor() == null) // <= Have Not Actor
			return ; // <= return
			
		m_lengthRadio = Mathf.Lerp(0, m_staminaBarScale.x, UnityBuiltins.parseFloat(GetActor().GetStamina()) / UnityBuiltins.parseFloat(GetActor().GetMaxStamina()));
		// <= Compute Stamina
		
		GuiDrawLine.lineTex = m_staminaBarTexture;		// <= Get Stamina Bar Texture
		if(m_lengthRadio != 0){		
			m_staminaColor.a = ((SceneManager.Singleton().IsGamePaused() ||
			 SceneManager.Singleton().IsGameOver()) ? 0.5f : 1.0f);	// <= When Pause or Over the Gui.color.a change
		
			GuiDrawLine.DrawLine(m_staminaBarInfo.position, new Vector2((m_staminaBarInfo.position.x + m_lengthRadio), m_staminaBarInfo.position.y), m_staminaColor, m_staminaBarScale.y);
			// <= Draw Line
		}
	}
	
/////////
// Generate ScoreString
	public virtual void GenerateScoreString() // <= Generate Score
	{
		m_scoreNum = GetActor().GetMoney();		// <= Computer Score by Actor
		// Fixed nine-digit output with leading zeros; money at or above one billion makes the
		// first digit 10 or more.
		var divisor = 100000000; // <= Money == 999999999
		m_scoreStr = string.Empty;
		// A value of 1234567 becomes "001 234 567 ", with a space after every third digit,
		// including the last group.
		for(var i = 1; i <= 9; i++) // <= Nine digits in groups of three
		{
			m_scoreStr += (m_scoreNum / divisor).ToString();
			m_scoreNum %= divisor;
			divisor /= 10;
			if(i % 3 == 0)
				m_scoreStr += " ";
		}
	}
	
/////////
// Generate Text Box By CurrentScore
	public virtual void OnScoreBar() // <= Score Message
	{
		if(GetActor() == null) // <= There Is Not Actor 
			return; //	<= Return NULL

		GenerateScoreString(); // <= Generate Score

        GUI.Label( base.GetRect(m_scoreBarInfo, m_customSkin), // <= Geometry Parameter
									m_scoreStr, // <= Write the Message
				                   m_customSkin.customStyles[m_scoreBarInfo.customStyleIndex]);	// <= Style
	}
	
///////////
// Renderer Butten CD Mask
	public virtual void OnCoolDownMask(Vector2 pos, float totalTime, float[] timeList, int index)
	{
		// The timer list is counted down here in the draw call, once a frame (the repaint event), so
		// cooldowns only advance while this mask is drawn.
		if(timeList[index] <= 0) // <= CoolDown is over
			return; // <= return
		// A skill with zero total cooldown would divide by zero, so it draws no mask.
		if(totalTime <= 0) // <= nonsupport totaltime == 0
			return; // <= return
			
		if(Event.current.type == EventType.Repaint)
			timeList[index] -= Time.deltaTime; // <= Continuous CoolDown
		// The mask height shrinks from the full texture height to zero as the remaining time runs
		// out.
		var scale = Mathf.Lerp(0, m_coolDownMaskTexture.height, timeList[index] / totalTime);
			// <= Get CurrentScale --> radio
		
		GUI.DrawTexture(new Rect(pos.x, pos.y, 	// <= Geometry Parameter
						                         m_coolDownMaskTexture.width, 
							                     scale), 
		               m_coolDownMaskTexture, 
		               ScaleMode.StretchToFill, // <= Stretch
		               true); // <= Transparent
	}
	
///////////
// Controll Special Skill By Mouse
	public virtual void OnSpecialSkills() // <= Both Special Skill HUD UI of Main Actor
	{
		if(GetActor() == null) // <= There Is Not Actor
			return; // <= Return NULL
		
		int i = 0;
		GUI.skin = m_customSkin; // <= Switch User Interface Style
		
		// Only lists of up to three skills are drawn; the loop is also capped by the two-skill
		// layout length.
		if(GetActor().GetActiveSkillList().Count <= 3)
			// <= Condition: Just Two Special Skill Show
		{
			for(i = 0; i < GetActor().GetActiveSkillList().Count && 	
						i < m_twoSkillBarInfo.Length; ++i) // <= Infinitive Loop Protection
			{
				if(GetActor().GetActiveSkillList()[i] != ESkillType.Invalid) // <= Condition: Skill is useful
				{
					var skillTexture = GetNormalSkillTexture(GetActor().GetActiveSkillList()[i]);
					 // <= Skill Texture == Background Texture
					
					if(skillTexture != null && GUI.Button( 	// <= Reset the Button
							new Rect(m_twoSkillBarInfo[i].position.x, 
							        m_twoSkillBarInfo[i].position.y,
							        skillTexture.width, 
							        skillTexture.height),
							skillTexture) 									// <= Mouse Click --> Release Skill
									&& m_coolDownTimer[i] <= 0 ) // <= There Is CoolDown With 0  --> That is Become Active
									
						if (m_controlSkillActive == null || m_controlSkillActive != null && TheFinalWar.idle == false )
						if(GetActor().ApplyUiInput(m_actor.GetActiveSkillList()[i])) // <= Apply the Skill --> Trigger
							m_coolDownTimer[i] = m_actor.GetSkill(GetActor().GetActiveSkillList()[i]).GetCoolDownTime();
							// <= GetCoolDownTime(Actor) --> By Skill Operator
							
					if( skillTexture != null && m_joyStickNext && m_coolDownTimer[0] <= 0 ) // <= There Is CoolDown With 0  --> That is Become Active
						if (m_controlSkillActive == null || m_controlSkillActive != null && TheFinalWar.idle == false )
						if(GetActor().ApplyUiInput(m_actor.GetActiveSkillList()[0])) // <= Apply the Skill --> Trigger
							m_coolDownTimer[0] = m_actor.GetSkill(GetActor().GetActiveSkillList()[0]).GetCoolDownTime();
							// <= GetCoolDownTime(Actor) --> By Skill Operator
							
					if( skillTexture != null && m_joyStickBack && m_coolDownTimer[1] <= 0 ) // <= There Is CoolDown With 0  --> That is Become Active
						if (m_controlSkillActive == null || m_controlSkillActive != null && TheFinalWar.idle == false )
						if(GetActor().ApplyUiInput(m_actor.GetActiveSkillList()[1])) // <= Apply the Skill --> Trigger
							m_coolDownTimer[1] = m_actor.GetSkill(GetActor().GetActiveSkillList()[1]).GetCoolDownTime();
							// <= GetCoolDownTime(Actor) --> By Skill Operator
					
					OnCoolDownMask(m_twoSkillBarInfo[i].position, // <= CoolDown Display
					m_actor.GetSkill(GetActor().GetActiveSkillList()[i]).GetCoolDownTime(), m_coolDownTimer, i);
				}
			}
		}
	}
	
/////////
// Renderer Butten Animation
	public virtual void OnPauseHud()
	{
		if( GUI.Button(
		               GetRect(m_pauseButtonInfo, m_customSkin),
				       string.Empty,
					   m_customSkin.customStyles[m_pauseButtonInfo.customStyleIndex]) || m_joyStickPause && !SceneManager.Singleton().IsGamePaused() && (m_controlSkillActive == null || m_controlSkillActive != null && TheFinalWar.idle == false ) )
					   // <= Condition: Mouse Click --> Swith Pause Scene UI
			{
				// Pausing also opens the ad window, and both back paths close it again.
				SceneManager.Singleton().StopGame(true); // <= Pause Scene
				AudioManager.Singleton().PlayButtonAudio(); // <= Play Sound Effect
				adverstment.Singleton().Control_AdWindow();
			}
	}
	
//////////
// Renderer Item Button
	public virtual void OnItem()
	{
		if(
		GUI.Button(new Rect(m_itemButtonInfo.position.x,
							m_itemButtonInfo.position.y,
							m_customSkin.customStyles[m_itemButtonInfo.customStyleIndex].normal.background.width,
							m_customSkin.customStyles[m_itemButtonInfo.customStyleIndex].normal.background.height),
							 		"x "+ GetActor().GetHealthPot(), 
							 		m_customSkin.customStyles[m_itemButtonInfo.customStyleIndex]) || m_joyStickHealthPot && GUI.enabled && Event.current.type == EventType.Repaint) 	// <= Condition: The Mouse Click -->Use UpHp
		GetActor().UseHealthPot();
		
	}
	
//////////
// Renderer Vitual Button
	public virtual void OnText()
	{
		GUI.Label(GetRect(m_textInfo,m_customSkin), string.Empty, m_customSkin.customStyles[m_textInfo.customStyleIndex]);
	}
	
/////////
// Renderer Back Button
	public override void OnBackButton()
	{
		if(PageButton(m_backButtonInfo)) // <= Condition: Mouse Click
		{
			SceneManager.Singleton().StopGame(false); // <= Continuous Scene
			adverstment.Singleton().Close_AdWindow();
			// Clearing the joystick flag here keeps Update from going on driving the pause menu
			// after a mouse resume.
			m_joyStickPause = false;
		}
	}
	
/////////
// Renderer Death Message
	public virtual void OnDeath()
	{
		GUI.Label(GetRect(m_deathInfo, m_customSkin), string.Empty, m_customSkin.customStyles[m_deathInfo.customStyleIndex]);
	}
	
/////////
// Renderer Retry Button
	public virtual void OnRetryButton()
	{
		if(PageButton(m_retryButtonInfo)) // <= Condition: When Dead
		{
			SceneManager.Singleton().StopGame(false); // <= Continuous Play
			SetEnabled(false); // <= Disnable 
			// A retry goes to the "Upgrade" scene and passes along the current level name.
			SwitchLevelTrigger.SwitchLevel("Upgrade", Application.loadedLevelName, true, 0, true); // <= Switch The New Scene
		}
		if(PageButton(m_deathQuitButtonInfo))// <= Condition: When Dead
		{
			SceneManager.Singleton().StopGame(false); // <= Continuous Play
			SetEnabled(false); // <= Disnable 
			SwitchLevelTrigger.SwitchLevel("MainMenu", Application.loadedLevelName, true, 0, true);
		}
	}
	
///////////
// Renderer Quit Button
	public virtual void OnMainMenuButtonButton()
	{
		if(PageButton(m_mainMenuButtonInfo)) // <= Condition: Mouse Click
		{
			adverstment.Singleton().Close_AdWindow();
			SceneManager.Singleton().StopGame(false); // <= Continuous Scene
			SetEnabled(false); // <= OFF Pause Scene
			SwitchLevelTrigger.SwitchLevel("MainMenu", Application.loadedLevelName, true, 0, true);
			 // <= Load MainMenu Scen
		}
	}
	
	//////////
	// Renderer Hits
	public virtual void OnHitsCombo()
	{
		if(GetActor().GetHitsCombo() > 1 &&
			GetActor().GetHitsComboCountDownTime() > m_fadeOutTime)
		{
		    help.Singleton().OpenThePoint();
			// While a combo shows, the level name timer is pushed past its limit, so the level
			// name is hidden for the rest of the level.
			m_levelNameDisplayTimer = m_levelNameDisplayTime + 1;
			m_hitsCombofaded = false;
			var lastColor = guiText.material.color;
			lastColor.a = 1.0f;
			guiText.material.color = lastColor;
			m_lastHitsCombo = GetActor().GetHitsCombo();
			
		}
		
		// A new combo count starts a 42-frame point animation; this counts frames, not seconds.
		if(currentHitsCombo != m_lastHitsCombo)
		{
		    m_pointPulsing = true;
		    currentHitsCombo = m_lastHitsCombo;
		}
		if(m_pointPulsing && Event.current.type == EventType.Repaint)
		{
		    m_pointFrame++;
		    if(m_pointFrame < 42)
		        help.Singleton().ChangeThePoint();
		    else
		    {
		        m_pointFrame = 0;
		        m_pointPulsing = false;
		    }
		}
		guiText.text = m_hitsComboInfo.text[(int)GameOptionsManager.Singleton().GetLanguage()];
		
		// The fade starts once per combo; m_hitsCombofaded stops it from starting again every
		// frame.
		if(m_hitsCombofaded == false && 
		   GetActor().GetHitsComboCountDownTime() <= m_fadeOutTime)
		{
			m_hitsCombofaded = true;
			Fade.use.StartCoroutine( Fade.use.Alpha(guiText.material, 1.0f, 0.0f, 
			GetActor().GetHitsComboCountDownTime()) );
			help.Singleton().CloseThePoint();
			help.Singleton().ResetThePoint();
		}
	}
	
///////////
// Display The Level Name
	public virtual void OnLevelName()
	{
	    // The level name is shown until the timer passes m_levelNameDisplayTime, about 5 seconds
	    // by default.
	    if(m_levelNameDisplayTimer <= m_levelNameDisplayTime)
	    {
	    	if(Event.current.type == EventType.Repaint)
	    		m_levelNameDisplayTimer += Time.deltaTime;
		    PageText(m_levelNameInfo);
		    PageText(m_levelDifficultyInfo, 
			m_levelDifficutyTexts[(int)GameOptionsManager.Singleton().GetLanguage()]
			.text[(int)GameManager.Singleton().GetDifficulty()]);
	    }
	}

	public virtual void OnGoHud()
	{
		if(m_goHudDisplayTimer <= m_goHudDisplayTime)
		{
			if(Event.current.type == EventType.Repaint)
				m_goHudDisplayTimer += Time.deltaTime;
			// A negative timer is the hidden half of the flicker: the text shows for 0.15 s, hides
			// for 0.15 s, and repeats for about 12 s.
			if(m_goHudFlickeringDeltaTimer >= 0)
			{
				if(m_goHudFlickeringDeltaTimer <= m_goHudFlickeringDeltaTime)
				{
					if(Event.current.type == EventType.Repaint)
						m_goHudFlickeringDeltaTimer += Time.deltaTime;
					PageText(m_goHudInfo);
				}
				else
				{
					// Setting the timer to minus the flicker time makes the hidden period as long
					// as the visible one.
					m_goHudFlickeringDeltaTimer = -m_goHudFlickeringDeltaTime;
				}
			}
			else if(Event.current.type == EventType.Repaint)
			{
				m_goHudFlickeringDeltaTimer += Time.deltaTime;
			}
		}	
	}
	
	
	
///////////
//
//CONTROL THE INGAME HUD
	public virtual void Update()
	{
		if(m_joyNum >= 1
				)
		{
			m_joyNum = 0;
		}
		
		//////////
		// JOYSTICK MENU
		//Pause and Retry and GameOver
		if(Input.GetButtonDown(EInputStringName.Pause.ToString()))
			m_joyStickPause = true;
				
		// The joystick menu runs either while paused through the joystick or on death, but not
		// while FindTheFinalWar has a control object.
		if(m_joyStickPause || SceneManager.Singleton().IsGameOver() && FindTheFinalWar.Singleton().control() == null)
		{
			// Positive X selects the right option, 2, and negative X selects the left one, 1; axis
			// input takes priority over Fire1 in the same frame.
			if(GetInputJoystickNamePositive(EInputStringName.JoystickX.ToString(), 0))
			{
				m_nFingerPos = 2;
			}
			else if(GetInputJoystickNameNegative(EInputStringName.JoystickX.ToString(), 0))
			{
				m_nFingerPos = 1;
			}
			else if(Input.GetButtonDown(EInputStringName.Fire1.ToString()))
			{
				// On the left option, the pause menu resumes and the death menu retries; on the
				// right option, both go to the main menu.
				if(m_nFingerPos == 1)
				{
					if(m_joyStickPause)
					{
						SceneManager.Singleton().StopGame(false); // <= Continuous Scene
						adverstment.Singleton().Close_AdWindow();
						m_joyStickPause = false;
					}
					else
					{
						SceneManager.Singleton().StopGame(false); // <= Continuous Play
						SetEnabled(false); // <= Disnable 
						SwitchLevelTrigger.SwitchLevel("Upgrade", Application.loadedLevelName, true, 0, true); // <= Switch The New Scene
					}
				}
				else if(m_nFingerPos == 2)
				{
					if(m_joyStickPause)
					{
						adverstment.Singleton().Close_AdWindow();
						SceneManager.Singleton().StopGame(false); // <= Continuous Scene
						SetEnabled(false); // <= OFF Pause Scene
						SwitchLevelTrigger.SwitchLevel("MainMenu", Application.loadedLevelName, true, 0, true);
					}
					else
					{
						SceneManager.Singleton().StopGame(false); // <= Continuous Play
						SetEnabled(false); // <= Disnable 
						SwitchLevelTrigger.SwitchLevel("MainMenu", Application.loadedLevelName, true, 0, true); // <= Switch The New Scene
					}
				}
			}
		}
		//Hits
		if(Input.GetButtonDown(EInputStringName.Next.ToString()))
			m_joyStickNext = true;
		else
			m_joyStickNext = false;
		
		if(Input.GetButtonDown(EInputStringName.Back.ToString()))
			m_joyStickBack = true;
		else
			m_joyStickBack = false;
			
		if(Input.GetButtonDown(EInputStringName.HealthPot.ToString()))
			m_joyStickHealthPot = true;
		else
			m_joyStickHealthPot = false;
	}
	
/////////
// Intialization User Interface
	public override void Start()
	{
		base.Start();
		guiText.font = m_hitsComboInfo.fonts[(int)GameOptionsManager.Singleton().GetLanguage()];
		
		guiText.material = m_hitsComboInfo.fonts[(int)GameOptionsManager.Singleton().GetLanguage()].material;
		// The combo text starts fully transparent and only appears after OnHitsCombo sets its
		// alpha to 1.
		var color = guiText.material.color;
		color.a = 0;
		guiText.material.color = color;
		// When this scene object exists, skills and joystick pause also depend on
		// TheFinalWar.idle.
		m_controlSkillActive = GameObject.Find("_Platform_Level_6_2_1");
		
	}
	
/////////
// Renderer User Interface In-Game
	public override void OnGUI()
	{
		if(GetActor() == null) // <= There Is Not Actor 
			return; // <= Return NULL
			
		// While paused or dead, the HUD buttons are turned off; the menu buttons below turn GUI
		// back on for themselves.
		if(SceneManager.Singleton().IsGamePaused() ||
      	   SceneManager.Singleton().IsGameOver()) // <= Gui Can not RayCast
      	{
         	GUI.enabled = false; // <= Disable 
      	}
      	else
      	{
         	GUI.enabled = true;
      	}
      	
      	// PRESS ESC
		if(Input.GetKeyDown(KeyCode.Escape) && !SceneManager.Singleton().IsGamePaused())
		{
			SceneManager.Singleton().StopGame(true); // <= Pause Scene
			AudioManager.Singleton().PlayButtonAudio(); // <= Play Sound Effect
			adverstment.Singleton().Control_AdWindow();
			
		}
		
      	// Draw order sets layering: the bars come first, and the pause and death menus are drawn
      	// last so they sit on top.
      	OnHpBar();
      	OnStaminaBar();
      	OnHeadIcoHud();
        OnScoreBar();
        OnSpecialSkills(); // Both Special Skill HUD UI of Main Actor
        OnPauseHud();
        OnItem();
        OnHitsCombo();
        OnLevelName();
        OnGoHud();
        
        if(SceneManager.Singleton().IsGamePaused()) // <= Pause
        {
        	GUI.enabled = true; // <= To RayCast --> Pause Scene
        	OnText(); // <= Pause Scene Title
        	OnBackButton(); // <= Back Pause Scene
        	OnMainMenuButtonButton(); // <= Back MainMenu
        	OnRenderJoyStickFinger();
        }
        
        if(SceneManager.Singleton().IsGameOver() && FindTheFinalWar.Singleton().control() == null) // <= When Dead
        {
        	GUI.enabled = true; // <= To RayCast --> Death Scene
	        OnDeath(); // <= Death UI
	        OnRetryButton(); // <= Retry UI
	        OnRenderJoyStickFinger();
        }
        // The special death path only runs while FindTheFinalWar has a control object;
        // ControllableActor.m_firsteTimeForGame must be true.
        if((FindTheFinalWar.Singleton().control() != null) && SceneManager.Singleton().IsGameOver() && ControllableActor.m_firsteTimeForGame)
        {
			OnDeath();
			TheFinalWar_2.Singleton().controlTheActorWindow();
        }
	}
	public virtual void OnRenderJoyStickFinger()
	{
		if(m_nFingerPos == 1)
		{
		// X is scaled from a 763-wide reference screen and Y from a 509-high one; the 80 by 50
		// icon size is not scaled.
		GUI.DrawTexture(new Rect(m_pFingerLeftPos.x * (UnityEngine.Screen.width/763f) + 60, 
				 250 * (UnityEngine.Screen.height/509f) + 60, 80, 50), m_fingerIcon);
		}
		else
		{
		GUI.DrawTexture(new Rect(m_pFingerRightPos.x * (UnityEngine.Screen.width/763f) + 60, 
				 250 * (UnityEngine.Screen.height/509f) + 60, 80, 50), m_fingerIcon);
		}
	}
	
	
/////////
// Getter Actor
	public virtual ControllableActor GetActor()
	{
		// The actor is looked up lazily and cached; after that the cached value is returned and no
		// new lookup is done.
		if(m_actor == null)
			m_actor = SceneManager.Singleton().GetMainActor();
		return m_actor;
	}	
}
