/*
 * Holds one actor's save data and reads and writes it through PreviewLabs.PlayerPrefs. Every key
 * is the actor name followed by the field name, so each actor's data sits under its own prefix.
 * The lists hold per-index values, and their lengths come from the stored counts.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable()]
public class GameData
{
	public string m_actorName;
	public string m_level;
	public int m_difficulty;
	
	public int m_actorHealthPot;
	public int m_actorMoney;

	public int m_propertyCount;
	public List<int> m_propertyLevel;

	public int m_activeSkillCount;
	public List<int> m_activeSkill;
	private int i;
	private bool m_defaultsSet;
	
	/// <summary>
	/// On a new instance the flag is false, so level becomes "level1" and difficulty 0. Both lists
	/// start empty.
	/// </summary>
	public GameData()
	{
		if (!m_defaultsSet) {
			m_actorName = "Kato";
			m_level = "level1";
			m_difficulty = 0;
			m_defaultsSet = true;
		}
		m_actorName = "Kato";
		m_propertyLevel = new List<int>();
		m_activeSkill = new List<int>();
	}
	
	public GameData(string actorName)
	{
		if (!m_defaultsSet) {
			m_actorName = "Kato";
			m_level = "level1";
			m_difficulty = 0;
			m_defaultsSet = true;
		}
		// The name given here becomes the key prefix for Save and Load.
		m_actorName = actorName;
		m_propertyLevel = new List<int>();
		m_activeSkill = new List<int>();
	}
	
	public virtual void SetActor(string actorName)
	{
		this.m_actorName = actorName;
	}
	
	public virtual void Save()
	{
		PreviewLabs.PlayerPrefs.SetString(m_actorName + "m_level", m_level);
		PreviewLabs.PlayerPrefs.SetInt(m_actorName + "m_difficulty", m_difficulty);
		PreviewLabs.PlayerPrefs.SetInt(m_actorName + "m_actorHealthPot", m_actorHealthPot);
		PreviewLabs.PlayerPrefs.SetInt(m_actorName + "m_actorMoney", m_actorMoney);
		PreviewLabs.PlayerPrefs.SetInt(m_actorName + "m_propertyCount", m_propertyCount);
		// Writes m_propertyCount entries, so m_propertyLevel must hold at least that many items or
		// indexing throws. For example, actor "Kato" and index 2 give the key
		// "Katom_property2_Level".
		for(i = 0; i < m_propertyCount; i+= 1)
		{
			PreviewLabs.PlayerPrefs.SetInt(m_actorName + "m_property" + i.ToString() + "_Level", m_propertyLevel[i]);
		}
		
		PreviewLabs.PlayerPrefs.SetInt(m_actorName + "m_activeSkillCount", m_activeSkillCount);
		// Same precondition as above: m_activeSkill needs at least m_activeSkillCount items.
		for(i = 0; i < m_activeSkillCount; i+= 1)
		{
			PreviewLabs.PlayerPrefs.SetInt(m_actorName + "m_activeSkill" + i.ToString(), m_activeSkill[i]);
		}
		
		// Flush follows all the writes so the whole record is persisted together.
		PreviewLabs.PlayerPrefs.Flush();
	}
	
	public virtual void Load()
	{
		m_level = PreviewLabs.PlayerPrefs.GetString(m_actorName + "m_level");
		m_difficulty = PreviewLabs.PlayerPrefs.GetInt(m_actorName + "m_difficulty");
		m_actorHealthPot = PreviewLabs.PlayerPrefs.GetInt(m_actorName + "m_actorHealthPot");
		m_actorMoney = PreviewLabs.PlayerPrefs.GetInt(m_actorName + "m_actorMoney");
		m_propertyCount = PreviewLabs.PlayerPrefs.GetInt(m_actorName + "m_propertyCount");
		// Clearing first makes Load replace the lists rather than append to them; their new
		// lengths equal the stored counts.
		m_propertyLevel.Clear();
		for(int i = 0; i < m_propertyCount; i+= 1)
		{
			m_propertyLevel.Add(PreviewLabs.PlayerPrefs.GetInt(m_actorName + "m_property" + i.ToString() + "_Level"));
		}
		
		m_activeSkillCount = PreviewLabs.PlayerPrefs.GetInt(m_actorName + "m_activeSkillCount");
		m_activeSkill.Clear();
		for(int i = 0; i < m_activeSkillCount; i+= 1)
		{
			m_activeSkill.Add(PreviewLabs.PlayerPrefs.GetInt(m_actorName + "m_activeSkill" + i.ToString()));
		}
	}

}
