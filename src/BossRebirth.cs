/*
 * Keeps the first instance as a shared singleton. It hides the scene object named Object003 on
 * start and shows it again through showTheFire. m_controlRebirth starts true and Close_Rebirth
 * only ever clears it, so once it is closed Return_ControlRebirth reports false.
 */
using UnityEngine;

[System.Serializable]
public class BossRebirth : AiActor 
{
    public GameObject m_targetBoss;
    public bool m_controlRebirth = true;

    #region Singleton
    [System.NonSerialized]
    static private BossRebirth m_instance = null;
    public override void Awake()
    {
        if (null == m_instance)
            m_instance = this;
    }

    static public BossRebirth Singleton()
    {
        return m_instance;
    }
    #endregion

    // Use this for initialization
    public override void Start()
	{
        m_targetBoss = GameObject.Find("Object003");
        // Object003 must be active when Start runs, because GameObject.Find skips inactive
        // objects.
        m_targetBoss.active = false;

	}
	
	// Update is called once per frame
	public override void Update()
	{
	}

    public virtual bool Return_ControlRebirth()
    {
        return m_controlRebirth;
    }

    public virtual void Close_Rebirth()
    {
        if (m_controlRebirth)
            m_controlRebirth = false;
    }

    public virtual void showTheFire()
    {
        if (!m_targetBoss.active)
            m_targetBoss.active = true;
    }
}
