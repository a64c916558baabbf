/*
 * Downloads a JSON document from ServiceUrl and, when its version string differs from GameVersion,
 * shows a prompt whose button opens UpadateUrl. Start launches the ConnectJson coroutine, which
 * waits for the WWW request, stores the text and passes it to IsUpadater. IsUpadater sets
 * promptLabel.m_label_show, which OnGUI reads.
 */
using UnityEngine;
using LitJson;

using System;

[Serializable]
public class UpadateGame : MonoBehaviour {
	
	public string ServiceUrl;
    public WWW ServiceWWW;
    public string ServiceText;
    public string UpadateUrl;
    public bool IsUpadate;
    public string GameVersion;
    
    public label promptLabel;
    public GUIStyle promptLStyle;
    
    public button promptButton;
    
    
	
    public virtual void Start (){
		
		StartCoroutine(ConnectJson(ServiceWWW, ServiceUrl, ServiceText));
	}
	
	public virtual void Update (){
		
		if (Input.GetKey((KeyCode)22))
			Debug.Log("asdasdasd");
		
	}
	
	public virtual System.Collections.IEnumerator ConnectJson(WWW UrlWWW, string Url, string UrlText){
		
		if (Url != null)
        {
            UrlWWW = new WWW(Url);
            yield return UrlWWW;
            UrlText = UrlWWW.text.ToString();
            ServiceText = UrlWWW.text.ToString();
            IsUpadater(ServiceText, GameVersion);
            // IsUpadate becomes true after the check, whatever IsUpadater returned.
            IsUpadate = true;
        }
	}
	
	public virtual bool IsUpadater (string str, string CurrentVersion){
		
		JsonData json = null;
        json = JsonMapper.ToObject(str);

        if (json != null)
        {
            
            // Any difference in the version string, in either direction, counts as an update.
            if (json["version"].ToString() != CurrentVersion)
            {
				promptLabel.m_label_show = true;
				Debug.Log("2222");
				return true;
            }
			else
				Debug.Log("111");
        }
        else
            Debug.Log("333");
		
		return false;
	}
	
	public virtual void OnGUI (){
		
		// A depth of -1 draws this GUI in front of scripts with a higher depth.
		GUI.depth = -1;
		
		if(promptLabel.m_label_show)
		{
			GUI.Label(new Rect(Screen.width/promptLabel.m_label_PositionX, Screen.height/promptLabel.m_label_PositionY, Screen.width/promptLabel.m_label_BoundsX, Screen.height/promptLabel.m_label_BoundsY), promptLabel.m_label_String , promptLStyle);
			
			if(GUI.Button(new Rect(Screen.width/promptButton.m_button_PositionX, Screen.height/promptButton.m_button_PositionY, Screen.width/promptButton.m_button_BoundsX, Screen.height/promptButton.m_button_BoundsY),
			promptButton.m_button_String[0],promptButton.m_button_Style))
			
				Application.OpenURL(UpadateUrl);
		}
	}
	
	public virtual void Main (){}
}
