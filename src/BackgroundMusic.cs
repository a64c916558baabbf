/*
 * Keeps a single background-music player across scenes and plays or pauses it to follow the BGM
 * option. A newly loaded copy with the same clip removes itself so the running music carries on. A
 * copy with a different clip destroys the old player and takes over.
 */
using UnityEngine;

public class BackgroundMusic: MonoBehaviour
{
    [System.NonSerialized]
    private static BackgroundMusic m_instance;
    private AudioSource m_audio;

    public virtual AudioClip GetAudioClip()
    {
        return m_audio.clip;
    }

    public virtual void Awake()
    {
        m_audio = GetComponent( typeof( AudioSource ) ) as AudioSource;

        if ( m_instance == null )
        {
            m_instance = this;
            DontDestroyOnLoad( this.gameObject );
        }
        else
        {
            if ( m_audio.clip == m_instance.GetAudioClip() )
            {
                Destroy( this.gameObject );
                // Returning skips the Play call below for the copy being removed.
                return;
            }
            else
            {
                Destroy( m_instance.gameObject );//先摧毁旧背景音乐。
                m_instance = this;
                DontDestroyOnLoad( this.gameObject );//确定此音乐需要跨场景
            }
        }
        if ( m_audio != null && GameOptionsManager.Singleton().IsBgmEnabled() )
            m_audio.Play();
    }

    public virtual void Update()
    {
        // The else belongs to the inner if, so it pauses only when the music is playing while BGM
        // is disabled.
        if ( m_audio != null )
            if ( !m_audio.isPlaying && GameOptionsManager.Singleton().IsBgmEnabled() )
                m_audio.Play();
            else if ( m_audio.isPlaying && !GameOptionsManager.Singleton().IsBgmEnabled() )
                m_audio.Pause();
    }
}
