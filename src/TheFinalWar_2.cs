/*
 * Plays a scripted sequence around a boss: a boss title, two alternating dialogue windows, eyelids
 * closing and reopening, level objects hidden in favour of the grand objects, and a second run of
 * dialogue. FixedUpdate drives two step counters: m_bossSteps for the boss title and control
 * window while the boss exists and BossRebirth reports no rebirth, and m_timecontrol inside
 * timeRun once controlTheActorWindow has set controlactive. timeRun is called only while
 * m_firstTimeInfo is true. These steps only set show flags and rectangles; OnGUI draws whichever
 * windows are flagged.
 */
using UnityEngine;
using System;

[Serializable]
public class TheFinalWar_2 : AiActor
{
	public Rect windowRect_After;
	public Rect windowRect_AfterPosition;
	public Rect windowRect_BOss_After;
	public Rect windowRect_Boss_AfterPosition;
	public Rect windowRect_Awake;
	public Rect windowRect_Awake_Shifu;
	public Rect m_showWindow_Control;
	public Rect windowRect_Boss;
	public Rect windowRect_Boss_Position;
	public int m_timecontrol;
	public int m_showWindow;
	public int m_showWindow_Awake;
	public int m_timeCall;
	public Vector3 targetPosition;
	public GUISkin myskin;
	
	private float m_distance;
	private float m_boundsSizeY;
	private int m_bossSteps;
	private bool m_controlEye = true;
	public bool controlactive = false;
	private bool windowshow_After;
	private bool windowshow_BOSS_After;
	private bool windowshow_Awake;
	private bool windowshow_Awake_Shifu;
	private bool windowshow_Control;
	
	bool windowshow_BOSS;
	private bool m_firstTimeInfo = true;
	private bool m_charactor_Awake;
	float m_eyelidDistance;
	Vector2 pos = Vector2.zero;
	
	private UnityScript.Lang.Array dialogueInfo_2 = new UnityScript.Lang.Array(4);
	private UnityScript.Lang.Array dialogueInfo_Shifu = new UnityScript.Lang.Array(7);
 	
 	public LabelString[] m_dialogueInfo_2;
	public LabelString[] m_dialogueInfo_Shifu;
	public LabelString[] m_BossTopic;
	
	
	private GameObject m_targetBackGround;
	private GameObject m_targetBackLand;
	private GameObject m_targetEnemy;
	private GameObject m_targetCharactor;
	private GameObject m_targetUI;
	
	private GameObject eye_Up;
	private GameObject eye_Down;
	private GameObject grand1;
	private GameObject grand2;
	private GameObject grand3;
	private GameObject grand4;
	public GameObject[] grand;
	
	public label m_LabelDirection;
	public int m_controlDirectionTime;
	public bool m_DirectionShow = true;
	
	public GUIStyle dialogeStyle;
	public GUIStyle dialogeStyle_Shifu;
	public GUIStyle m_BossTopicStyle;
	public Font[]   m_font;
	[NonSerializedAttribute]
	static TheFinalWar_2 m_instance;
	
	public override void Awake(){
		if(m_instance == null)
			m_instance = this;
		
	}
	
	public static TheFinalWar_2 Singleton(){
		return m_instance;
	}
	
	public override void Start (){
		
		//font
		dialogeStyle.font = m_font[(int)GameOptionsManager.Singleton().GetLanguage()];
		m_BossTopicStyle.font = m_font[(int)GameOptionsManager.Singleton().GetLanguage()];
		dialogeStyle_Shifu.font = m_font[(int)GameOptionsManager.Singleton().GetLanguage()];
		m_targetBackGround = GameObject.Find("_All Nies");
		m_targetBackLand = GameObject.Find("_Platform_Level_6_3");
		
		m_targetEnemy = GameObject.Find("Boss_Level_6");
		m_targetCharactor = GameObject.Find("Kato(Clone)");
		m_targetUI = GameObject.Find("InGameHud");
		
		eye_Up = GameObject.Find("eye_Up");
		eye_Down = GameObject.Find("eye_Down");
		
		grand1 = GameObject.Find("ground1");
		grand2 = GameObject.Find("ground2");
		grand3 = GameObject.Find("ground3");
		grand4 = GameObject.Find("ground4");
		
		if(eye_Up){
			eye_Up.renderer.enabled = false;
			eye_Down.renderer.enabled = false;
			
			// m_distance is the average eyelid height plus 50. m_boundsSizeY is that average alone
			// and is the gap at which the lids count as closed.
			m_distance = (eye_Up.collider.bounds.size.y + eye_Down.collider.bounds.size.y)/2+50f;
			m_boundsSizeY = (eye_Up.collider.bounds.size.y + eye_Down.collider.bounds.size.y)/2;
		}
		
		// The four named ground objects and the grand array start hidden; timeRun shows the array
		// after step 1150 and the four named ones after step 2251.
		if(grand1)
		{
			grand1.renderer.enabled = false;
			grand2.renderer.enabled = false;
			grand3.renderer.enabled = false;
			grand4.renderer.enabled = false;
			
		}
		
		
		for(var i = 0; i < grand.Length; i++)
			grand[i].renderer.enabled = false;
		
		windowRect_Awake = new Rect(Screen.width/2,Screen.height/2.5f,350,150);
		windowRect_Awake_Shifu = new Rect(Screen.width/2,Screen.height/1.5f,350,150);
		m_showWindow_Control = new Rect(0,0,1,1);
		
	}
	public override void Update() {
		
		// Rebuilt every frame from the position divisors, so it follows screen size changes, and
		// any drag returned by GUI.Window in OnGUI is replaced on the next frame.
		windowRect_After = new Rect(Screen.width/windowRect_AfterPosition.x, Screen.height/windowRect_AfterPosition.y, Screen.width/windowRect_AfterPosition.width, Screen.height/windowRect_AfterPosition.height);
		
	}
	
	public virtual void FixedUpdate (){
		
		// timeRun runs each fixed step until firstTimeFalse clears m_firstTimeInfo; the boss block
		// below runs on its own.
		if(m_firstTimeInfo == true){
			
			if (m_targetEnemy) pos = m_targetEnemy.transform.position;
			timeRun();
		}
		
		// m_bossSteps counts fixed steps. The boss title shows at 100–300, the control window opens
		// at 301–350, and it closes at 351–399.
		if(m_targetEnemy && !(BossRebirth.Singleton().Return_ControlRebirth()))
		{
				m_bossSteps ++;
			
			if(m_bossSteps<= 400)
			{
				
				// When the boss is right of the character the window uses the position divisors;
				// otherwise its x is the boss's world x used directly as pixels, so a boss at x =
				// 200 puts the left edge at 200.
				if(m_targetEnemy.transform.position.x > m_targetCharactor.transform.position.x)
					windowRect_Boss = new Rect(Screen.width/windowRect_Boss_Position.x, Screen.height/windowRect_Boss_Position.y, Screen.width/windowRect_Boss_Position.width, Screen.height/windowRect_Boss_Position.height);
				else
					windowRect_Boss = new Rect((m_targetEnemy.transform.position.x),Screen.height/windowRect_Boss_Position.y,Screen.width/windowRect_Boss_Position.width,Screen.height/windowRect_Boss_Position.height);
		
				if(m_bossSteps >= 100 && m_bossSteps <=300)
				{
					
					windowshow_BOSS = true;
					
				}
				
				
				
				if(m_bossSteps >= 301 && m_bossSteps <=350)
				{
					windowshow_BOSS = false;
					
					// Called on each step of this range; it only sets windowshow_Control, opening
					// the invisible control window.
					windowControl();
					 
				}
				
				if(m_bossSteps >= 351 && m_bossSteps <=399){
					windowshow_Control = false;
				}
			}
		}
	
	}
	
	public virtual void window_Boss(){
		
		if(!windowshow_BOSS)
			windowshow_BOSS = true;
		else
			windowshow_BOSS = false;
		
	}
	
	public virtual void OnGUI(){
		
		DirectionShow();
		
		GUI.skin = myskin;
		
		// Every window is drawn with a clear color so its frame is invisible; each callback sets
		// its own text color.
		if(windowshow_After)
		{
			GUI.color= Color.clear;
			//wendow進來的位置，窗口ＩＤ，函數
			windowRect_After = GUI.Window(0, windowRect_After, MyWindow_After, string.Empty);
		}
		if(windowshow_BOSS_After)
		{
			GUI.color= Color.clear;
			//wendow進來的位置，窗口ＩＤ，函數
			windowRect_BOss_After = GUI.Window(0, windowRect_BOss_After, MyWindow_BOSS_After, string.Empty);
		}
		
		if(windowshow_Awake)
		{
			GUI.color= Color.clear;
			//wendow進來的位置，窗口ＩＤ，函數
			windowRect_Awake = GUI.Window(0, windowRect_Awake, MyWindow_Awake, string.Empty);
		}
		if(windowshow_Awake_Shifu)
		{
			GUI.color= Color.clear;
			//wendow進來的位置，窗口ＩＤ，函數
			windowRect_Awake_Shifu = GUI.Window(0, windowRect_Awake_Shifu, MyWindow_Awake_Shifu, string.Empty);
		}
		
		if(windowshow_BOSS)
		{
			GUI.color= Color.clear;
			//wendow進來的位置，窗口ＩＤ，函數
			windowRect_Boss = GUI.Window(0, windowRect_Boss, MyWindow_Boss, string.Empty);
		}
		
		if(windowshow_Control)
		{
			GUI.color= Color.clear;
			m_showWindow_Control = GUI.Window(0, m_showWindow_Control, MyWindow_Control, string.Empty);
		}
		
	}
	
	/// <summary>
	/// Counts OnGUI calls, which Unity can make several times per frame, so the blink rate follows
	/// GUI events rather than time. Calls 1–9 keep the state, the 10th flips m_label_show and
	/// resets the counter.
	/// </summary>
	public virtual void DirectionShow(){
		if(m_DirectionShow){
			
			m_controlDirectionTime ++;
			
			if(m_controlDirectionTime >= 10){
				if(!m_LabelDirection.m_label_show)
					m_LabelDirection.m_label_show = true;
				else
					m_LabelDirection.m_label_show = false;
				m_controlDirectionTime = 0;
			}
			
			
			if(m_LabelDirection.m_label_show)
				GUI.color = Color.yellow;
			else
				GUI.color = Color.clear;
			
			DrawLabel();
		}
	}
	
	public virtual void DrawLabel(){
		// Position and size are the screen dimensions divided by the label's fields, so
		// m_label_PositionX = 2 puts the left edge at mid-screen.
		GUI.Label(new Rect(Screen.width/m_LabelDirection.m_label_PositionX, Screen.height/m_LabelDirection.m_label_PositionY, Screen.width/m_LabelDirection.m_label_BoundsX, Screen.height/ m_LabelDirection.m_label_BoundsY), m_LabelDirection.m_label_Texture);
	}
	
	public virtual void MyWindow_Boss(int windowID)
	{
		GUI.color = Color.white;
		GUI.skin = myskin;
		GUI.Label(new Rect(5, 5, Screen.width/2.5f, 160), m_BossTopic[(int)GameOptionsManager.Singleton().GetLanguage()].m_dialogue[0], m_BossTopicStyle);
		
	}

	public virtual void MyWindow_After(int windowID)
	{
		GUI.color = Color.white;
		GUI.skin = myskin;
		// m_showWindow counts from 1, so line m_showWindow - 1 is shown; timeRun only opens this
		// window once m_showWindow is above 0.
		GUI.Label(new Rect(5, 5, Screen.width/3.2f, 100), " " + m_dialogueInfo_2[(int)GameOptionsManager.Singleton().GetLanguage()].m_dialogue[m_showWindow-1] + " ", dialogeStyle);
	}

	public virtual void MyWindow_BOSS_After(int windowID)
	{
		GUI.color = Color.white;
		GUI.skin = myskin;
		GUI.Label(new Rect(5, 5, Screen.width/3.2f, 100), " " + m_dialogueInfo_2[(int)GameOptionsManager.Singleton().GetLanguage()].m_dialogue[m_showWindow-1] + " ", dialogeStyle);
	}
	
	public virtual void MyWindow_Awake(int windowID)
	{
		GUI.color = Color.yellow;
		GUI.skin = myskin;
		GUI.Label(new Rect(10, 5, 330, 130), " " + m_dialogueInfo_Shifu[(int)GameOptionsManager.Singleton().GetLanguage()].m_dialogue[m_showWindow_Awake-1] + " ", dialogeStyle_Shifu);
		
	}
	
	public virtual void MyWindow_Awake_Shifu(int windowID)
	{
		GUI.color = Color.white;
		GUI.skin = myskin;
		GUI.Label(new Rect(10, 5, 330, 130), " " + m_dialogueInfo_Shifu[(int)GameOptionsManager.Singleton().GetLanguage()].m_dialogue[m_showWindow_Awake-1] + " ", dialogeStyle_Shifu);
		
	}
	
	public virtual void MyWindow_Control(int windowID)
	{
		GUI.color = Color.clear;
		GUI.skin = myskin;
		
	}
	
	public virtual void timeRun (){
		
		// Runs only after controlTheActorWindow sets controlactive; the block for steps above 2251
		// clears it, so timeRun stops advancing after that step unless controlactive is set again.
		if(controlactive)
		{
			windowshow_BOSS = false;
			
			m_timecontrol ++;
			
			Get_UiPosition();
			
			// If m_timeCall starts at 0, it reaches 150, 300, 450 and 600 at steps 249, 399, 549
			// and 699, so four lines appear in this span.
			if(m_timecontrol>=100&&m_timecontrol<=700)
			{
				m_timeCall ++;
				if(m_timeCall%150==0)
					m_showWindow++;
				
			}
			
			
					
			// From step 701 to 2400 the eyelids close until their gap reaches m_boundsSizeY. From
			// step 1800 they reopen.
			if(m_timecontrol >= 701 && m_timecontrol <= 2400)
			{
				eye_Up.renderer.enabled = true;
				eye_Down.renderer.enabled = true;
				
				// The lids move by Screen.height/400 per second.
				m_eyelidDistance = eye_Up.transform.position.y - eye_Down.transform.position.y;
				
				// m_timeCall is reset on every step of this range, so the next count starts fresh
				// at step 1150.
				if(m_timecontrol >= 801 && m_timecontrol <= 1100){
					windowshow_Control = true;
					m_timeCall = 0;
				}
				
				// Once the gap first drops to m_boundsSizeY, m_controlEye is cleared and closing
				// stops for good, even if the gap widens again.
				if(!(m_eyelidDistance <= m_boundsSizeY) && m_controlEye){
					// Inside FixedUpdate Time.deltaTime is the fixed step, so on a 600-pixel-high
					// screen with a 0.02 s step each lid moves 0.03 units per step.
					eye_Up.transform.Translate((Vector3.down)*Time.deltaTime*(Screen.height/400f));
					eye_Down.transform.Translate((Vector3.up)*Time.deltaTime*(Screen.height/400f));
				}
				if(!(m_eyelidDistance > m_boundsSizeY)){
					Debug.Log("false");
					m_controlEye = false;
				}
				
				// From step 1800 the opening movement runs every step; if the lids are still
				// closing, it cancels the closing movement.
				if(m_timecontrol >= 1800){
					eye_Up.transform.Translate((Vector3.up)*Time.deltaTime*(Screen.height/400f));
					eye_Down.transform.Translate((Vector3.down)*Time.deltaTime*(Screen.height/400f));
				}
				
				
				
				windowshow_After = false;
				windowshow_BOSS_After = false;
				
				//switch ground
				if(m_timecontrol >1150)
				{
					// After step 1150 the background, platform and boss objects are deactivated
					// with their children on each step, and the grand array is shown.
					m_targetBackGround.SetActiveRecursively(false);
					m_targetBackLand.SetActiveRecursively(false);
					m_targetEnemy.SetActiveRecursively(false);
					
					for(var i = 0; i < grand.Length; i++)
						grand[i].renderer.enabled = true;
				}
				
				m_targetUI.SetActiveRecursively(false);
			}
			if(m_timecontrol >= 1150 && m_timecontrol <= 2350)
			{
				// With m_timeCall reset at step 1100, it reaches 150 at step 1299, so
				// m_showWindow_Awake is 1 from 1299, 2 from 1449, and so on up to 7 from 2199.
				m_timeCall ++;
				if(m_timeCall%150==0)
					m_showWindow_Awake ++;
				
			}
			if(m_timecontrol > 2251)
			{
				// Clears the windows and marks the character awake; the Awake-window checks
				// further down still run in this same step and can open a window again.
				m_controlEye = false;
				controlactive = false;
				windowshow_Awake = false;
				windowshow_Awake_Shifu = false;
				m_charactor_Awake = true;
				windowshow_Control = true;
				
				grand1.renderer.enabled = true;
				grand2.renderer.enabled = true;
				grand3.renderer.enabled = true;
				grand4.renderer.enabled = true;
				ControllableActor.m_firsteTimeForGame = false;
				
				m_DirectionShow = true;
				
				
				if(!m_controlEye)
				{
					// With m_controlEye false the lids open at Screen.height/300 per second, on
					// top of the Screen.height/400 movement from step 1800.
					eye_Up.transform.Translate((Vector3.up)*Time.deltaTime*(Screen.height/300f));
					eye_Down.transform.Translate((Vector3.down)*Time.deltaTime*(Screen.height/300f));
				}
			
			}
			if(m_timecontrol >2350)
				windowshow_Control = true;
				
			// m_showWindow values 1 and 3 use windowRect_After, and 2 and 4 use
			// windowRect_BOss_After.
			if(m_showWindow>0&&m_showWindow%2==1&&!windowshow_After){
			
				windowshow_After =true;
				windowshow_BOSS_After = false;
			
			}
				
			if(m_showWindow>0&&m_showWindow%2==0&&!windowshow_BOSS_After){
				windowshow_BOSS_After = true;
				windowshow_After =false;
			}
			
			
			// Lines 3–6 belong to the hero's window.
			if(m_showWindow_Awake>=3&&m_showWindow_Awake<7)
			{
				windowshow_Awake = true;
				windowshow_Awake_Shifu = false;
				windowshow_Control = false;
			}
			
			// Values 1, 2 and 7 use the Shifu window; 0 and 8 or more change no flag here.
			if(m_showWindow_Awake>0)
			{
				if(m_showWindow_Awake==1||m_showWindow_Awake==2||m_showWindow_Awake==7)
				{
					windowshow_Awake = false;
					windowshow_Awake_Shifu = true;
					windowshow_Control = false;
				}
				
			
			}	
			
			
		}
			
	}
	
	public virtual void controlTheActorWindow (){

		// Starts the timeRun sequence, but only while the After window is hidden.
		if(!windowshow_After)
			controlactive = true;
			
	}
	
	public virtual bool firstTimeForGame (){
		return m_firstTimeInfo;
	}
	
	public virtual void firstTimeFalse (){
		// Once cleared, FixedUpdate stops calling timeRun; nothing in this class sets it back to
		// true.
		if(m_firstTimeInfo)
			m_firstTimeInfo = false;
	}
	
	public virtual bool charactor_Awake (){
		
		return m_charactor_Awake;
	}
	
	public virtual void close_Awake(){
		// Clears the flag that timeRun sets after step 2251, so charactor_Awake reports it only
		// until this call.
		if(m_charactor_Awake)
			m_charactor_Awake = false;
	}
	
	public virtual void Get_UiPosition (){
		
		// Uses the same placement rule as the boss title in FixedUpdate, with the After position
		// fields; it is called on each step while timeRun runs.
		if(m_targetEnemy.transform.position.x > m_targetCharactor.transform.position.x)
			windowRect_BOss_After = new Rect(Screen.width/windowRect_Boss_AfterPosition.x, Screen.height/windowRect_Boss_AfterPosition.y, Screen.width/windowRect_Boss_AfterPosition.width, Screen.height/windowRect_Boss_AfterPosition.height);
		else
			windowRect_BOss_After = new Rect((m_targetEnemy.transform.position.x),Screen.height/windowRect_Boss_AfterPosition.y,Screen.width/windowRect_Boss_AfterPosition.width,Screen.height/windowRect_Boss_AfterPosition.height);
		
	}
	
	public virtual void windowControl(){
		if(!windowshow_Control)
			windowshow_Control = true;
		
	}
	
}
