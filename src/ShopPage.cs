/*
 * Declares serializable data holders that describe shop items and the layout of shop panels;
 * ShopItemInfo's constructor is the only code, and everything else is fields. They are plain
 * [System.Serializable] classes rather than components, so they are stored as nested fields and
 * edited in the inspector of the component that holds them.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;


[System.Serializable]
public class ShopItemSmallIcoTexture
{
    /// <summary>
    /// Pairs an EPropertyAdditionalType with its texture.
    /// </summary>
    public EPropertyAdditionalType          smallIcoType;
    public Texture                          texture;
}
[System.Serializable]
public class ShopItemSmallIcoInfo
{
    public HudInfo                          textInfo;

    public Vector2                          icoStartPosition;
    public Vector2                          icoGap;
    
    public Vector2                          texStartPos;
    public Vector2                          texGap;
}

[System.Serializable]
public class ShopItemInfo
{
    public EPropertyType                    itemType;
    public ESkillType                       skillType;
    public Texture                          ico;
    public ShopItemInfo()
    {
        // New instances start as Invalid rather than the enum's zero value, so an item with no
        // skill assigned reads as Invalid.
        skillType = ESkillType.Invalid;
    }
}
[System.Serializable]
public class LockedItemInfo:ShopItemInfo
{
    public HudInfo                          levelTextInfo;
    public HudInfo                          upgradeButton;
}

[System.Serializable]
public class NormalItemInfo
{
    public Texture                          background;
    public Vector2                          icoPos;
    public ShopItemSmallIcoInfo             smallIcoInfo;
    public Vector2                          namePos;
    public HudInfo                          levelTitleInfo;
    public HudInfo                          levelTextInfo;
    public HudInfo                          upgradeButton;
    public HudInfo                          moneyCastTextInfo;
    public HudInfo                          healthPotInfo;
    public HudInfo                          currentPotInfo;
}

[System.Serializable]
public class BuyHudInfo
{
    public Vector2                          position;
    public Texture                          background;
    public Vector2                          icoPos;
    public Vector2                          namePos;
    public Vector2                          level1TitlePos;
    public Vector2                          level1TextPos;
    public Vector2                          level2TitlePos;
    public Vector2                          level2TextPos;
    public Vector2                          introductionPos;
    public ShopItemSmallIcoInfo             smallIcoInfo1;
    public ShopItemSmallIcoInfo             smallIcoInfo2;
    public Vector2                          backButtonPos;
    public HudInfo                          upgradeButton;
    public HudInfo                          upgradeButtonMoneyNotEnough;
    public HudInfo                          moneyCastTextInfo;
}

[System.Serializable]
public class JoyStickSkillNumClass
{
    /// <summary>
    /// Wraps a single int in a serializable class so it can be stored as its own inspector entry.
    /// </summary>
    public int				m_JoyStickSkillNum;
}
