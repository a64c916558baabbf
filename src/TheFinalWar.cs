/*
 * Shows a timed dialogue in two alternating GUI windows after the player enters this trigger, then
 * tidies up and removes itself. OnTriggerEnter sets the shared static idle flag at once and sets
 * controlDial two seconds later. FixedUpdate then calls timeRun, which counts steps, advances the
 * dialogue line and picks which window shows it; OnGUI draws whichever window is flagged. When the
 * count reaches its limit, timeRun disables and moves the tagged trigger object, enables the wall
 * collider and destroys this component. Update switches off the player's control components when
 * ControllableActor asks for it, and controlActor switches them back on once idle is false.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class TheFinalWar : AiActor
{
	public GameObject target;
	public GameObject m_targetTrigger;
	public GameObject m_targetWall;
	public Rect windowRect ;
	public Rect windowRectPosition ;
	public Rect windowRect_BOSS ;
	public Rect windowRect_Boss_Position ;
	public bool controlDial;
	public int m_timecontrol ;
	public int m_showWindow;
	public int m_showBite = 4;
	public GUIStyle m_lableStyle;
	public GUIStyle m_fontStyle;
	public Font[]   m_font;
	[NonSerializedAttribute]
	static TheFinalWar m_instance;
	private bool windowshow;
	private bool windowshow_BOSS;
	[NonSerializedAttribute]
	public static bool idle;
	public LabelString[] dialogueInfo ;
	public GameObject m_targetInput;
	
	public override void  Start (){
		//font
		m_lableStyle.font = m_font[(int)GameOptionsManager.Singleton().GetLanguage()];
		target = GameObject.FindGameObjectWithTag("MainCharacter");
		m_targetInput = GameObject.Find("InputManager");
		
		m_targetTrigger = GameObject.FindGameObjectWithTag("CameraTargetAttributesModifier");
		m_targetWall = GameObject.Find("wall");
		// Each field of windowRectPosition divides the screen size rather than giving pixels: with
		// x = 4 on a 1920-pixel-wide screen the window starts at 480.
		this.windowRect  = new Rect(Screen.width/windowRectPosition.x, Screen.height/windowRectPosition.y, Screen.width/windowRectPosition.width, Screen.height/windowRectPosition.height);
		windowRect_BOSS = new Rect(Screen.width/windowRect_Boss_Position.x,Screen.height/windowRect_Boss_Position.y,Screen.width/windowRect_Boss_Position.width,Screen.height/windowRect_Boss_Position.height);
		if(m_targetWall)
			m_targetWall.collider.enabled = false;
		dialogueInformation();
		
	}
	
	public override void Update(){
		if(ControllableActor.Singleton().ReturnControlActor())
		{
			target.GetComponent<ControllableActor>().active = false;
			target.GetComponent<AnimationController>().active = false;
			m_targetInput.active = false;
			ControllableActor.Singleton().SetControlActor();
		}
	}
	
	public virtual void FixedUpdate(){
	
		
		timeRun();
		
		controlActor();
		
		
		
	}
	
	public virtual IEnumerator OnTriggerEnter(){

		if(target){
			idle = true;
			yield return new WaitForSeconds(2);
			controlDial = true;
		}
			
	}
	
	public static TheFinalWar Singleton(){
		return m_instance;
	}
	
	
	public virtual void OnGUI(){
		
		
		if(windowshow)
		{
			// A clear color hides the window frame; the window callbacks set the color back to
			// white so only the label text shows.
			GUI.color= Color.clear;
			//wendow進來的位置，窗口ＩＤ，函數
			this.windowRect = GUI.Window(0, windowRect, MyWindow, string.Empty);
		}
		
		if(windowshow_BOSS)
		{
			GUI.color= Color.clear;
			//wendow進來的位置，窗口ＩＤ，函數
			windowRect_BOSS = GUI.Window(1, windowRect_BOSS, MyWindow_BOSS, string.Empty);
		}
		
		
	}
	
	public virtual void MyWindow(int windowID)
	{
		
		GUI.color = Color.white;
		GUI.Label(new Rect(5, 5, Screen.width/2.5f, 110), " " + dialogueInfo[(int)GameOptionsManager.Singleton().GetLanguage()].m_dialogue[m_showWindow] + " ", m_lableStyle);
		GUI.depth = 2;
	}
	
	public virtual void MyWindow_BOSS(int windowID)
	{
		GUI.color = Color.white;
		GUI.depth = 2;
		GUI.Label(new Rect(5, 5, Screen.width/2.5f, 110), " " + dialogueInfo[(int)GameOptionsManager.Singleton().GetLanguage()].m_dialogue[m_showWindow] + " ", m_lableStyle);
	}
	
	public virtual void timeRun (){
		
		if(controlDial)
		{
			// The limit is 100 steps per dialogueInfo element plus 100, so two elements give 300
			// steps before the clean-up branch runs.
			if(m_timecontrol<(dialogueInfo.Length+1)*100)
				m_timecontrol++;
			else
			{
				controlDial = false;
				idle = false;
				windowshow_BOSS = false;
				windowshow = false;
				m_targetTrigger.GetComponent<CameraTargetAttributesModifier>().collider.enabled = false;
				m_targetTrigger.transform.position = new Vector3(m_targetTrigger.transform.position.x,m_targetTrigger.transform.position.y,5000);
				if(m_targetWall)
					m_targetWall.collider.enabled = true;
				
				GameObject.Destroy(this);
			}
			
			// The line advances at steps 101, 202, 303 and so on.
			if(m_timecontrol%101==0)
				m_showWindow ++;
				
		}
		
		if(m_timecontrol>0&&m_showWindow%2==0&&!windowshow){
			
				windowshow =true;
				windowshow_BOSS = false;
				
		}
		if(m_timecontrol>0&&m_showWindow%2==1&&!windowshow_BOSS)
		{
			windowshow_BOSS = true;
			windowshow =false;
		}
			
	}
	
	public virtual void controlActor (){
		
		// Runs every fixed step: once the static idle flag is false, it re-enables the player
		// object, its components and the input object that Update switched off.
		if(!idle&&!target.GetComponent<ControllableActor>().active)
		{
		Debug.Log("332211");
			target.active = true;
			target.GetComponent<ControllableActor>().active = true;
			target.GetComponent<AnimationController>().active = true;
			m_targetInput.active = true;
			
		}
		
	}
	
	public virtual void dialogueInformation (){

	}
}
