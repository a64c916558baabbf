/*
 * Base class for menu pages drawn with Unity's immediate-mode GUI. On Start each page registers
 * with UiManager and shows or hides its game object according to m_enabledAtFirst. Switching goes
 * through UiManager, which enables the target and records the previous page so the back button can
 * return to it. The drawing helpers size controls from the background of a custom style in
 * m_customSkin, pick text by the current language index, apply a per-language font, and play the
 * button sound on a click or toggle change.
 */
using UnityEngine;

[System.Serializable]
public class Page : InputBase {

	public GUISkin				m_customSkin;
	public string				m_pageName= string.Empty;
	public bool					m_enabledAtFirst= false;
	public Texture				m_background;
	public Texture				m_fingerIcon;
	public float				m_selnezaIconHeight= 0f;
	
	/// <summary>
	/// Set by UiManager when another page switches here, and used by SwitchPageToPrePage.
	/// </summary>
	protected Page				m_prePage;
	
	public virtual void			Start(){
		UiManager.Singleton().RegisterPage(this);
		SetEnabled(m_enabledAtFirst);
	}

	/// <summary>
	/// Width and height are scaled from the 1024x768 reference, e.g. a 1024-wide texture on a
	/// 2048-wide screen draws 2048 wide; m_selnezaIconHeight is added to the height and scaled the
	/// same way.
	/// </summary>
	public virtual void			OnBackground(){
		GUI.DrawTexture(new Rect(
		                0,
		                0,
		                m_background.width*UiManager.Singleton().GetScreenSizeFactor().x,
		                m_background.height*UiManager.Singleton().GetScreenSizeFactor().y+m_selnezaIconHeight*UiManager.Singleton().GetScreenSizeFactor().y),
		        m_background,
		        ScaleMode.StretchToFill,
		        true);
	}

	public virtual void			SetPrePage(Page page){
		m_prePage= page;
	}

	public virtual void			OnGUI(){
	}
	
	public virtual string		GetName(){
		return m_pageName;
	}

	public virtual void			SetEnabled(bool enable){
		// Activates or deactivates the whole game object; inactive pages receive no Update or
		// OnGUI calls.
		gameObject.active= enable;
	}

	public virtual bool			SwitchPageTo(Page page){
		return UiManager.Singleton().SwitchPage(this, page);
	} 
	public virtual bool			SwitchPageTo(string	pageName){
		return UiManager.Singleton().SwitchPage(this, pageName);
	} 
	public virtual bool			SwitchPageToPrePage(){
		// Uses the switch that does not set the target's previous page, so going back does not
		// point the earlier page's back button at this one.
		return UiManager.Singleton().SwitchPageWithOutSetPre(this, this.m_prePage);
	}

	public virtual void			OnBackButton(){
		// Hides this page only when the previous page was found in the registry; with a null or
		// unregistered previous page it stays visible.
		if(SwitchPageToPrePage()){
			SetEnabled(false);
		}
	}

	public virtual void			OptionsPageLabel(int index, HudInfo info){
		// The finger icon is drawn at the info position, sized to the background of the style at
		// index rather than the info's own style index.
		GUI.Label(new Rect(info.position.x, info.position.y, m_customSkin.customStyles[index].normal.background.width, m_customSkin.customStyles[index].normal.background.height), m_fingerIcon);
	}

	
	public virtual Rect			GetRect(HudInfo info, GUISkin customSkin){
		// Size comes from the style's normal background texture, so every style used this way
		// needs one.
		return new Rect(info.position.x, info.position.y, customSkin.customStyles[info.customStyleIndex].normal.background.width, customSkin.customStyles[info.customStyleIndex].normal.background.height);
	}

	public virtual GUIStyle		GetGUIStyle(HudInfo hudInfo, GUISkin customSkin){
		GUIStyle rtn;
		// A language index past the end of the fonts array falls back to the style's current font,
		// e.g. language 2 with two fonts.
		if((int)GameOptionsManager.Singleton().GetLanguage()>=hudInfo.fonts.Length){
			rtn= customSkin.customStyles[hudInfo.customStyleIndex];
		}else{
			if(customSkin.customStyles[hudInfo.customStyleIndex].font!=hudInfo.fonts[(int)GameOptionsManager.Singleton().GetLanguage()])
				customSkin.customStyles[hudInfo.customStyleIndex].font= hudInfo.fonts[(int)GameOptionsManager.Singleton().GetLanguage()];
			rtn= customSkin.customStyles[hudInfo.customStyleIndex];
		}
		return rtn;
	}

	public virtual bool			PageToggle(HudInfo toggleInfo, bool flagIn){
		bool flag= GUI.Toggle(GetRect(toggleInfo, m_customSkin),
		                      flagIn,
		                      toggleInfo.text[(int)GameOptionsManager.Singleton().GetLanguage()],
		                      GetGUIStyle(toggleInfo, m_customSkin));
		// Sound plays only when the user changes the state, not on every pass.
		if(flag!=flagIn)
			AudioManager.Singleton().PlayButtonAudio();
		return flag;
	}

	public virtual bool			PageButton(HudInfo buttonInfo){ 
		// Label text is picked by language index, so text needs one entry per language.
		bool flag= GUI.Button( GetRect(buttonInfo, m_customSkin), buttonInfo.text[(int)GameOptionsManager.Singleton().GetLanguage()], GetGUIStyle(buttonInfo, m_customSkin));
		if(flag){
			AudioManager.Singleton().PlayButtonAudio();
		}
		return flag;
	}
	
	public virtual bool			PageButton(HudInfo buttonInfo, AudioSource audioSource){
		bool flag= GUI.Button( GetRect(buttonInfo, m_customSkin), buttonInfo.text[(int)GameOptionsManager.Singleton().GetLanguage()], GetGUIStyle(buttonInfo, m_customSkin));
		if(flag){
			AudioManager.Singleton().Play(audioSource);
		}
		return flag;
	}

	public virtual bool			PageButton(HudInfo buttonInfo, Vector2 pos){
		// Keeps the style-derived size but moves the rect to pos.
		Rect rect= GetRect(buttonInfo, m_customSkin);
		rect.x= pos.x;
		rect.y= pos.y;
		bool flag= GUI.Button( rect, buttonInfo.text[(int)GameOptionsManager.Singleton().GetLanguage()], GetGUIStyle(buttonInfo, m_customSkin));
		if(flag){
			AudioManager.Singleton().PlayButtonAudio();
		}
		return flag;
	}

	public virtual bool			PageButton(HudInfo buttonInfo, Rect rect){
		bool flag;
		flag= GUI.Button( rect, buttonInfo.text[(int)GameOptionsManager.Singleton().GetLanguage()], GetGUIStyle(buttonInfo, m_customSkin));
		if(flag){
			AudioManager.Singleton().PlayButtonAudio();
		}
		return flag;
	}

	public virtual void			PageLabel(HudInfo lableInfo){
		GUI.Label(GetRect(lableInfo, m_customSkin), 
		          new GUIContent(lableInfo.text[(int)GameOptionsManager.Singleton().GetLanguage()], m_customSkin.customStyles[lableInfo.customStyleIndex].normal.background),
		          GetGUIStyle(lableInfo, m_customSkin));
	}

	public virtual void			PageText(HudInfo textInfo){
		// Zero-size rect: only the position comes from textInfo.
		GUI.Label(new Rect(textInfo.position.x, textInfo.position.y, 0, 0),
		          textInfo.text[(int)GameOptionsManager.Singleton().GetLanguage()], 
		          GetGUIStyle(textInfo, m_customSkin));
	}

	public virtual void			PageText(HudInfo textInfo, Vector2 pos){
		GUI.Label(new Rect(pos.x, pos.y, 0, 0),
		          textInfo.text[(int)GameOptionsManager.Singleton().GetLanguage()], 
		          GetGUIStyle(textInfo, m_customSkin));
	}

	public virtual void			PageText(HudInfo textInfo, string text){
		GUI.Label(new Rect(textInfo.position.x, textInfo.position.y, 0, 0),
		          text, 
		          GetGUIStyle(textInfo, m_customSkin));
	}
	public virtual void			PageText(HudInfo textInfo, string text, Vector2 pos){
		GUI.Label(new Rect(pos.x, pos.y, 0, 0),
		          text, 
		          GetGUIStyle(textInfo, m_customSkin));
	}

	public virtual bool			PageToggle(HudInfo toggleInfo, bool flagIn, string text){
		// Uses the raw skin style, so unlike the other overloads no per-language font is applied.
		bool flag= GUI.Toggle(GetRect(toggleInfo, m_customSkin),
		                      flagIn,
							  text,
		                      m_customSkin.customStyles[toggleInfo.customStyleIndex]);
		if(flag!=flagIn)
			AudioManager.Singleton().PlayButtonAudio();
		return flag;
	}

	public virtual bool			PageToggle(HudInfo toggleInfo, Rect rect, bool flagIn){
		bool flag= GUI.Toggle(rect,
		                      flagIn,
		                      toggleInfo.text[(int)GameOptionsManager.Singleton().GetLanguage()],
		                      GetGUIStyle(toggleInfo, m_customSkin));
		if(flag!=flagIn)
			AudioManager.Singleton().PlayButtonAudio();
		return flag;
	}
	
	public virtual void			Delete(){
		Destroy(gameObject);
	}

	/// <summary>
	/// Removes itself from the registry so UiManager does not keep a destroyed page.
	/// </summary>
	public virtual void			OnDestroy(){
		if(null!=UiManager.Singleton())
			UiManager.Singleton().UnregisterPage(this);
	}
}
