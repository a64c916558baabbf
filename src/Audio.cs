using UnityEngine;

/// <summary>
/// One pooled sound that releases itself once playback stops.
/// </summary>
public class Audio : ActorBase
{
    private AudioSource m_audioSource;

    public override void Awake()
    {
        m_audioSource = GetComponent( typeof( AudioSource ) ) as AudioSource;
    }

    public override void SetClip(AudioClip clip)
    {
        m_audioSource.clip = clip;
    }

    /// <summary>
    /// AudioManager skips playback when sound is turned off. The next Update then sees the sound is
    /// not playing and releases the object at once.
    /// </summary>
    public override void Play()
    {
        AudioManager.Singleton().Play( m_audioSource );
    }

    public override void Update()
    {
        if ( !m_audioSource.isPlaying )
        {
            if ( m_lifeControllCallback != null )
                m_lifeControllCallback( gameObject );
            else
            Destroy( gameObject );
        }
    }
}
