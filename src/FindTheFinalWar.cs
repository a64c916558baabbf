/*
 * Registers the first instance as a singleton, and its Start caches the scene object named wall2,
 * which control() hands to callers. Before Start runs, or if wall2 is absent or inactive,
 * control() returns null.
 */
using UnityEngine;

[System.Serializable]
public class FindTheFinalWar : Actor
{
    private GameObject m_targetControl;
    private bool m_first = true;

    #region Singleton
    [System.NonSerialized]
    static private FindTheFinalWar m_instance = null;
    public override void Awake()
    {
        if (null == m_instance)
            m_instance = this;
    }

    static public FindTheFinalWar Singleton()
    {
        return m_instance;
    }
    #endregion

    // Use this for initialization
    public override void Start()
    {

        m_targetControl = GameObject.Find("wall2");
    }
    public virtual GameObject control()
    {
        return m_targetControl;
    }
    public override void Update()
    {
    }
}
