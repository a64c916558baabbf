/*
 * Lazily created singleton that keeps a registry of pages and switches between them by name or
 * reference. It also converts layout coordinates from the 1024x768 reference size to the current
 * screen size. Pages add themselves on Start and remove themselves on OnDestroy. A switch enables
 * the target, optionally records the page it came from, and tracks it as current, but leaves
 * hiding the source page to the caller.
 */
using UnityEngine;

[System.Serializable]
public class UiManager {

	public GameObject				m_startPageObj;

	private UnityScript.Lang.Array	m_pageArray;
	private Page					m_startPage;
	private Page					m_currentPage;

	[System.NonSerialized]
	static	private UiManager		m_instance;
	private Vector2					m_oriScreenSize= new Vector2(1024.0f, 768.0f);
	private Vector2					m_screenSizeFactor= new Vector2(0f, 0f);
	private UiManager(){
		m_pageArray= new UnityScript.Lang.Array();
		float maxScreenSize= Screen.width;
		float minScreenSize= Screen.height;
		if(maxScreenSize<minScreenSize){
			maxScreenSize= Screen.height;
			minScreenSize= Screen.width;
		}
		m_screenSizeFactor= new Vector2(maxScreenSize/m_oriScreenSize.x, minScreenSize/m_oriScreenSize.y);
	}
	
	/// <summary>
	/// Created on first call, so the first caller triggers the constructor that reads Screen.
	/// </summary>
	public	static	UiManager	Singleton(){
		if(null==m_instance)
			m_instance= new UiManager();
		return m_instance;
	}
	
	public virtual void			Update(){
	}

	public virtual Vector2		GetOriScreenSize(){
		return m_oriScreenSize;
	}
	public virtual Vector2		GetScreenSizeFactor(){
		// Recomputed on each call from the live screen, e.g. 2048x1536 gives (2, 2).
		return new Vector2(Screen.width/m_oriScreenSize.x, Screen.height/m_oriScreenSize.y);
	}
	public virtual Vector2		ConvertToDeviceScreenPosition(Vector2 pos){
		// Scales each axis separately, e.g. (512, 384) on a 1280x720 screen becomes (640, 360).
		return new Vector2(pos.x * (Screen.width/m_oriScreenSize.x), pos.y * (Screen.height/m_oriScreenSize.y));
	}

	public virtual bool			SwitchPage(Page fromPage, string toPageName){
		for(int i=0; i<m_pageArray.length; i++){
			// The first page in registration order with a matching name wins.
			if((m_pageArray[i] as Page).GetName()==toPageName){
				(m_pageArray[i] as Page).SetPrePage(fromPage);
				(m_pageArray[i] as Page).SetEnabled(true);
				m_currentPage= m_pageArray[i] as Page;
				return true;
			}
		}
		return false;
	}
	public virtual bool			SwitchPageWithOutSetPre(Page fromPage, Page toPage){
		for(int i=0; i<m_pageArray.length; i++){
			if((m_pageArray[i] as Page) == toPage){
				(m_pageArray[i] as Page).SetEnabled(true);
				m_currentPage= m_pageArray[i] as Page;
				return true;
			}
		}
		return false;
	}
	public virtual bool			SwitchPage(Page fromPage, Page toPage){
		for(int i=0; i<m_pageArray.length; i++){
			if((m_pageArray[i] as Page) == toPage){
				(m_pageArray[i] as Page).SetPrePage(fromPage);
				(m_pageArray[i] as Page).SetEnabled(true);
				m_currentPage= m_pageArray[i] as Page;
				return true;
			}
		}
		return false;
	}

	public virtual void			RegisterPage(Page page){
		Assert.Singleton().AssertNullObject(page);
		// Duplicates, by reference or by name, are rejected only in debug builds; release builds
		// add them anyway.
		if(Debug.isDebugBuild){
			for(int i=0; i<m_pageArray.length; i++){
				if(	(m_pageArray[i]==page) ||
				   	((m_pageArray[i] as Page).GetName()==page.GetName())){
					Debug.LogError("Duplicate page.");
					return;
				}
			}
		}
		m_pageArray.Push(page);
	}

	public virtual void			UnregisterPage(Page page){
		for(int i=0; i<m_pageArray.length; i++){
			if(	(m_pageArray[i]==page)){
				// Removes only the first matching entry.
				m_pageArray.RemoveAt(i);
				break;
			}
		}
	}

	public virtual void			DeletePage(string pageName){
		for(int i=0; i<m_pageArray.length; i++){
			if((m_pageArray[i] as Page).GetName()==pageName){
				(m_pageArray[i] as Page).Delete();
				break;
			}
		}
	}

	public virtual void			DisableAllPage(){
		for(int i=0; i<m_pageArray.length; i++){
			(m_pageArray[i] as Page).SetEnabled(false);
		}
	}

	public virtual Page			GetCurrentPage(){
		return m_currentPage;
	}
}
