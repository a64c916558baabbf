/*
 * Lazily created singleton for the language, slice-blade, music and sound options, saved through
 * PreviewLabs.PlayerPrefs. The constructor sets defaults and then Load overwrites them with any
 * stored values; Save writes all four values and flushes. GetLanguage reads the static
 * ms_language, which is picked from the device's system language when the instance is first
 * created, not from the stored m_language.
 */
using System;
using UnityEngine;

[Serializable]
public class GameOptionsManager 
{
	public int m_language;
	public bool m_enableSliceBlade;
	public bool m_enableBgm;
	public bool m_enableSound;
	
	[NonSerialized]  private static GameOptionsManager m_instance = null;

    [NonSerialized]  private static int ms_language = (int)ELanguage.English;
	
	private GameOptionsManager()
	{
		m_language = (int)ELanguage.English;
		m_enableSliceBlade = true;
		m_enableBgm = true;
		m_enableSound = true;

        Load();
	}
	
	public static GameOptionsManager Singleton()
	{
		if(m_instance==null)
		{
			m_instance = new GameOptionsManager ();
			
			// The mapping is Japanese to Chinese, Chinese to Chinese and anything else to English.
			// It writes only ms_language and runs only when the instance is first created.
			SystemLanguage language = Application.systemLanguage;
			switch (language)
			{
			case SystemLanguage.Japanese:
				    ms_language = (int)ELanguage.Chinese;
		            break;
			case SystemLanguage.English:
				ms_language = (int)ELanguage.English;
		            break;
			case SystemLanguage.Chinese:
				ms_language = (int)ELanguage.Chinese;
		            break;
			default:
				    ms_language = (int)ELanguage.English;
				break;
			}
		}
		return m_instance;
	}
	
	

	public void EnableSliceBlade(bool flag)
    {
        m_enableSliceBlade = flag;
	}
	
	public void SetLanguage(ELanguage language)
	{
	}
	
	/// <summary>
	/// Returns the language derived from the system language, not m_language.
	/// </summary>
	public ELanguage GetLanguage()
	{
		return (ELanguage)ms_language;
	}
	
	public bool IsSliceBladeEnabled()
	{
		return m_enableSliceBlade;
	}
	
	public void EnableBgm(bool flag)
	{
		m_enableBgm = flag;
	}
	
	public void EnableSound(bool flag)
	{
		m_enableSound = flag;
	}
	
	public bool IsBgmEnabled()
	{
		return m_enableBgm;
	}
	
	public bool IsSoundEnabled()
	{
		return m_enableSound;
	}

    /// <summary>
    /// Game pad use is reported from the same flag as the slice blade.
    /// </summary>
    public bool IsUseGamePad()
    {
        return m_enableSliceBlade;
    }

    public void Load()
    {
        if (PreviewLabs.PlayerPrefs.HasKey("language"))
            m_language = PreviewLabs.PlayerPrefs.GetInt("language");

        // The three flags are read only when the slice-blade key exists, because Save writes them
        // together; otherwise the constructor defaults stay.
        if (PreviewLabs.PlayerPrefs.HasKey("m_enableSliceBlade"))
        {
            m_enableSliceBlade = PreviewLabs.PlayerPrefs.GetBool("m_enableSliceBlade"); 
            m_enableBgm = PreviewLabs.PlayerPrefs.GetBool("m_enableBgm"); 
            m_enableSound = PreviewLabs.PlayerPrefs.GetBool("m_enableSound"); 
        }
    }

    public void Save()
    {
        PreviewLabs.PlayerPrefs.SetInt("language", m_language);
        PreviewLabs.PlayerPrefs.SetBool("m_enableSliceBlade", m_enableSliceBlade);
        PreviewLabs.PlayerPrefs.SetBool("m_enableBgm", m_enableBgm);
        PreviewLabs.PlayerPrefs.SetBool("m_enableSound", m_enableSound);
        PreviewLabs.PlayerPrefs.Flush();
    }

    /// <summary>
    /// Changes memory only; call Save to store the defaults.
    /// </summary>
    public void Reset()
    {
        // Back to the defaults the constructor sets.
        m_language = (int)ELanguage.English;
        m_enableSliceBlade = true;
        m_enableBgm = true;
        m_enableSound = true;
    }
}
