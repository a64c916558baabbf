/*
 * Holds serializable data for an upgradable actor property: its property and skill type, display
 * text, and a per-level list of costs and additional effects. A negative current level marks the
 * property as locked.
 */
using LitJson;
using System;

[System.Serializable]
public class ControllableActorPropertyLevel
{
    public int moneyNeed;
    public ControllableActorPropertyAdditional[] additionals;
}

[System.Serializable]
public class ControllableActorPropertyAdditional
{
    public EPropertyAdditionalType additionalType; 
    public string value;
}

[System.Serializable]
public class ControllableActorPropertyData
{
    public EPropertyType propertyType;
    public ESkillType skillType;
    public bool chooseable;
    /// <summary>
    /// The default of 9 means a newly created instance is unlocked until the level is set below
    /// zero.
    /// </summary>
    public int currentLevel = 9;
    public HudInfo nameInfo;
    public HudInfo introductionInfo;
    public ControllableActorPropertyLevel[] levelList;

    public virtual bool IsLocked()
    {
        return currentLevel < 0;
    }

}
