/*
 * A collectible. When a collider with an ActorProxy touches it, it adds its point value to the
 * proxied ControllableActor's element of m_type. It then plays a pooled pickup sound and, if set,
 * a pooled "+N" label before releasing itself. SetPointAndScale sets the value and sizes the
 * object to match it.
 */
using UnityEngine;

public class PickableElement : Actor
{
    public Vector3 m_offset;
    public EPickableElementType m_type = EPickableElementType.None;
    private int m_point = 1;
    public float m_minScale = 1;
    public float m_maxScale = 1;
    public float m_pointRangeForScaleMin = 1;
    public float m_pointRangeForScaleMax = 1;
    public bool m_useNumberHud = false;
    public EGamePool m_numberHudType = EGamePool.NumberHud;

    public override ActorInfo GetActorInfo()
    {
        return null;
    }

    public override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// This empty override keeps the base Start from running for pickups.
    /// </summary>
    public override void Start()
    {
    }

    public virtual void SetPointAndScale(int val)
    {
        m_point = val;
        float scale = Mathf.Max( m_pointRangeForScaleMin, m_point );
        // The point is capped at m_pointRangeForScaleMax, and Mathf.Lerp clamps its fraction to
        // 0..1, so points below the range minimum give m_minScale. Example: with scales 1 to 2, a
        // range of 1 to 5 and point 3, the fraction is (3-1)/(5-1)=0.5 and the scale is 1.5.
        scale = Mathf.Min( m_point, m_pointRangeForScaleMax );
        // Equal range ends would divide by zero, so the scale falls back to 1.
        if ( m_pointRangeForScaleMin == m_pointRangeForScaleMax )
            scale = 1;
        else
            scale = m_minScale + Mathf.Lerp( 0, m_maxScale - m_minScale, ( scale - m_pointRangeForScaleMin ) / ( m_pointRangeForScaleMax - m_pointRangeForScaleMin ) );
        transform.localScale = new Vector3( scale,scale,scale );
    }

    public virtual void OnEnable()
    {
        // This is applied on every enable, relative to wherever the object is at that moment.
        transform.position = transform.position + m_offset;
    }

    public virtual void OnTriggerEnter(Collider collision)
    {
        if ( collision.gameObject == this.gameObject )
            return;

        GameObject go = collision.gameObject;

        ActorProxy proxy = go.GetComponent( typeof( ActorProxy ) ) as ActorProxy;
        // Objects without an ActorProxy are ignored entirely: no pickup, no sound and no release.
        if ( proxy == null )
            return;
        ControllableActor actor = proxy.GetActorObject().GetComponent( typeof( ControllableActor ) ) as ControllableActor;

        // Sound, label and release still happen when the proxied object has no ControllableActor.
        if ( actor != null )
            actor.IncreaseElement( m_type, m_point );

        if ( m_audioClipList.Length > 0 )
        {
            GamePool audioPool = GamePoolManager.GetInstance().GetPool( EGamePool.Audio );
            GameObject audioobj = audioPool.InitializeObject( transform.position );
            Audio audio = audioobj.GetComponent( typeof( Audio ) ) as Audio;
            if ( audio != null )
            {
                // The pool callback returns the sound object to its pool when the sound finishes.
                audio.SetLifeControllCallback( new PoolKillCallback( audioPool ) );
                audio.SetClip( m_audioClipList[0] );
                audio.Play();
            }
        }

        if ( m_useNumberHud )
        {
            GamePool numberHudPool = GamePoolManager.GetInstance().GetPool( m_numberHudType );
            GameObject obj = numberHudPool.InitializeObject( transform.position );
            FadeInLabel label = obj.GetComponent( typeof( FadeInLabel ) ) as FadeInLabel;
            if ( label != null )
            {
                label.SetLifeControllCallback( new PoolKillCallback( numberHudPool ) );
                label.SetInitPosition( transform.position );
                label.SetText( "+" + m_point.ToString() );
            }
        }

        // The pickup goes back through the callback if one was set, and is destroyed otherwise.
        if ( m_lifeControllCallback != null )
            m_lifeControllCallback.Call( new object[]{ gameObject } );
        else
        Destroy( gameObject );
    }
}
