/*
 * Keeps one persistent manager that caps how many AudioSources play at once. Play registers newly
 * started sources in a list ordered oldest first, and stops and drops the oldest when the cap is
 * reached. Update prunes sources that finished or were destroyed, keeping the counter equal to the
 * list length.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour
{
    [System.NonSerialized]
    private static AudioManager m_instance;
    private int m_playingAudioCount = 0;
    private List<AudioSource> m_PlayingAudioList;
    //音频最大播放数
    public int m_maxPlayingAudioCount = 5;

    /// <summary>
    /// Returns null until some instance has run Awake.
    /// </summary>
    public static AudioManager Singleton()
    {
        return m_instance;
    }

    public virtual void Awake()
    {
        m_playingAudioCount = 0;
        m_PlayingAudioList = new List<AudioSource>();
        // The first instance survives scene loads, and any later copy destroys its own object.
        if ( m_instance == null )
        {
            m_instance = this;
            DontDestroyOnLoad( this.gameObject );
        }
        else
        {
            Destroy( this.gameObject );
        }
    }

    public virtual void PlayButtonAudio()
    {
        Play( GetComponent( typeof( AudioSource ) ) as AudioSource );
    }

    public virtual void Play(AudioSource audioSource)
    {
        // With sound off, nothing is registered or played.
        if ( !GameOptionsManager.Singleton().IsSoundEnabled() )
            return;

        //播放新的音频
        if ( !audioSource.isPlaying )
        {
            //超出播放最大数量
            if ( m_playingAudioCount >= m_maxPlayingAudioCount )
            {
                //停止最早的音频
                m_PlayingAudioList[0].Stop();
                // Example with the cap at 5: a sixth new source stops and drops the first, the
                // count stays 5, and the new one is appended. A source that is already playing
                // skips all this and is only rewound, so it is never listed twice.
                m_PlayingAudioList.RemoveAt( 0 );
            }
            else
                m_playingAudioCount++;
            m_PlayingAudioList.Add( audioSource );
        }
        else
            audioSource.time = 0;

        //开始播放音频
        audioSource.Play();
    }

    public virtual void Update()
    {
        for ( int i = 0; i < m_PlayingAudioList.Count; i++ )
        {
            if ( m_PlayingAudioList[i] == null || !m_PlayingAudioList[i].isPlaying )//音频停止播放时从列表中移除
            {
                m_PlayingAudioList.RemoveAt( i );
                // Stepping i back keeps the entry that shifted into slot i from being skipped.
                i--;
                m_playingAudioCount--;
            }
        }
    }
}
