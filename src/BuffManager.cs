/*
 * Scene singleton that creates, ticks and removes buffs. GenerateBuff builds the class registered
 * for the info's buff type by reflection, stores the buff and calls Enter. Update ticks every
 * stored buff each frame, and DeleteBuff calls Exit and drops the buff.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class BuffManager : MonoBehaviour {
    private List<BuffBase> m_buffList;
    private Dictionary<EBuffType, System.Type> m_buffConstruction;
    [System.NonSerialized]
    static private BuffManager m_instance = null;

    public virtual void Awake() {
        if (m_instance == null) {
            m_instance = this;
        }
        else {
            // A second instance logs an error and leaves the existing singleton in place, but
            // still builds its own lists.
            Debug.LogError("SceneManager is a singleton, should not be created more than once.");
        }

        m_buffList = new List<BuffBase>();
        m_buffConstruction = new Dictionary<EBuffType, Type>();
        m_buffConstruction.Add(EBuffType.Invalid, typeof(BuffBase));
        m_buffConstruction.Add(EBuffType.BattleFury, typeof(BattleFuryBuff));
        m_buffConstruction.Add(EBuffType.Stun, typeof(StunDebuff));
    }

    public virtual void OnDestroy() {
        m_instance = null;
    }

    static public BuffManager Singleton() {
        if (m_instance == null) {
            Debug.LogError("BuffManager should not be null");
        }
        return m_instance;
    }

    public virtual BuffBase GenerateBuff(Actor owner, BuffInfo info) {
        // Each registered type needs a public (Actor, BuffInfo) constructor; an unregistered
        // buffType throws KeyNotFoundException.
        var buff = Activator.CreateInstance(m_buffConstruction[info.buffType], new object[]{owner, info}) as BuffBase;
        m_buffList.Add(buff);
        buff.Enter();

        return buff;
    }

    public virtual void Update() {
        for (int i = 0; i < m_buffList.Count; ++i) {
            m_buffList[i].Update();
        }
    }

    public virtual void DeleteBuff(BuffBase buff) {
        // The Contains check means deleting a buff twice does not run Exit again.
        if (m_buffList.Contains(buff)) {
            buff.Exit();
            m_buffList.Remove(buff);
        }
    } 
}
