/*
 * Plays one sound through a sibling AudioSource. The clip is set first, playback goes through
 * AudioManager's limit, and once the source is no longer playing the object goes to its
 * life-control callback or is destroyed.
 */
using UnityEngine;

public class Audio : ActorBase
{
    private AudioSource m_audioSource;

    public virtual void Awake()
    {
        m_audioSource = GetComponent( typeof( AudioSource ) ) as AudioSource;
    }

    public virtual void SetClip(AudioClip clip)
    {
        m_audioSource.clip = clip;
    }

    public virtual void Play()
    {
        AudioManager.Singleton().Play( m_audioSource );
    }

    public virtual void Update()
    {
        // This also fires when AudioManager skipped playback because sound is off, so the object
        // is released on its next update.
        if ( !m_audioSource.isPlaying )
        {
            if ( m_lifeControllCallback != null )
                m_lifeControllCallback.Call( new object[]{ gameObject } );
            else
            Destroy( gameObject );
        }
    }
}
