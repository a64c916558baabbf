/*
 * Shows a persistent loading overlay: a tinted label plus a second label that cycles through
 * m_loadingPoint. Awake keeps the first instance across scene loads and destroys later copies.
 * Only that kept instance registers with UiManager and is hidden by OnLevelWasLoaded once a level
 * finishes loading. Update advances the index that OnGUI reads, and OnEnable restarts it.
 */
using UnityEngine;

[System.Serializable]
public class LoadingPage:Page
{
    public HudInfo                      m_loadingInfo;
    public HudInfo                      m_loadingPointInfo;
    public string[]                     m_loadingPoint;
    public Color						m_loadingColor;
    private float						m_loadingTimer;
    [System.NonSerialized]
    static private LoadingPage 			m_instance;
    int 								m_currentPointIndex;
    float 								m_timer;
    float                               m_diplayTime = 0.004f;

    public static LoadingPage Singleton()
    {
        return m_instance;
    }

    virtual public void OnEnable() 
    {
        m_timer = 0;
        m_currentPointIndex = 0;
    }
    
    // Use this for initialization
    virtual public void Awake() 
    {
        if(m_instance == null)
        {
            m_instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
        
        m_timer = 0;
        m_currentPointIndex = 0;
    }
    
    // Use this for initialization
    override public void Start() 
    {
        m_loadingInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_loadingInfo.position);
        m_loadingPointInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(m_loadingPointInfo.position);
        if(m_instance == this)
        {
            UiManager.Singleton().RegisterPage(this);
            SetEnabled(m_enabledAtFirst);
        }
    }
    
    // Update is called once per frame
    virtual public void Update()
    {
        // Restores GameManager's stored time scale each frame, because a zero scale would make
        // deltaTime zero and stall the cycling below.
        Time.timeScale = GameManager.Singleton().GetOriTimeScale();
    	m_timer+=Time.deltaTime;
    	if(m_timer>=m_diplayTime)
    	{
    		m_timer=0;
    		// With four strings, index 3 wraps to 0; an empty m_loadingPoint makes this modulo
    		// throw.
    		m_currentPointIndex = (m_currentPointIndex+1)%m_loadingPoint.Length;
    	}
    }
    
    
    override public void OnGUI()
    {
        OnBackground();
        GUI.color = m_loadingColor;
        PageText(m_loadingInfo);
        PageText(m_loadingPointInfo,m_loadingPoint[m_currentPointIndex]);
        // Reset to white after drawing so that GUI drawn later is not tinted.
        GUI.color = Color.white;
    }
    
    virtual public void OnLevelWasLoaded(int levelIndex)
    {
        if(m_instance == this)
        {
            SetEnabled(false);
        }
    }
}
