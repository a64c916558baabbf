/*
 * Places one or more sword objects under the player's touches or mouse and drops short-lived
 * particles behind them. Start takes two pools from GamePoolManager and builds three parallel
 * per-slot arrays, so Start must run before Update. Each Update does nothing while the slice blade
 * option is off. While the game is paused it hides the swords. Otherwise it shows them, ages each
 * slot's particle and returns expired ones to the pool, then moves the swords from touch or mouse
 * input. A slot holds at most one particle, so a held finger leaves a new particle every lifetime.
 */
using System;
using UnityEngine;

[Serializable]
public class MovingEffect : MonoBehaviour
{
    /// <summary>
    /// Update loops to this count over arrays sized once in Start, so it must not change after
    /// Start.
    /// </summary>
    public int m_shadowSwordCount;
    
    /// <summary>
    /// Slot i holds the live particle spawned for sword i, or null when that slot is free.
    /// </summary>
    public UnityScript.Lang.Array m_particleObj;
    
    public float m_particleLifeTime;
    
    /// <summary>
    /// Seconds the particle in each slot has lived; set to zero on spawn and on return to the pool.
    /// </summary>
    private float[] m_particleTimer;
    
    private GameObject[] m_shadowSword;
    
    private GamePool m_shadowSwordPool;
    
    private GamePool m_particlePool;
    
    /// <summary>
    /// Scratch value that holds the screen position first and then its world position.
    /// </summary>
    private Vector3 m_position;
    
    public MovingEffect()
    {
        this.m_shadowSwordCount = 2;
        this.m_particleLifeTime = 0.3f;
    }
    
    public virtual void Start()
    {
        this.m_particlePool = GamePoolManager.GetInstance().GetPool(EGamePool.fingerMovingParticle);
        this.m_shadowSwordPool = GamePoolManager.GetInstance().GetPool(EGamePool.ShadowSword);
        this.m_particleObj = new UnityScript.Lang.Array();
        this.m_particleTimer = new float[this.m_shadowSwordCount];
        this.m_shadowSword = new GameObject[this.m_shadowSwordCount];
        
        // Each slot gets a null particle, a zero timer and a sword spawned at this object's
        // position.
        for (int i = 0; i < this.m_shadowSwordCount; i++)
        {
            this.m_particleObj.Push(null);
            this.m_particleTimer[i] = 0;
            this.m_shadowSword[i] = this.m_shadowSwordPool.InitializeObject(
                this.transform.position, new Vector3(0, 0, 0));
        }
    }
    
    public virtual void Update()
    {
        if (!GameOptionsManager.Singleton().IsSliceBladeEnabled())
            return;
        
        if (SceneManager.Singleton().IsGamePaused())
        {
            // The aging loop below is skipped while paused, so particle timers stop until play
            // resumes.
            for (int i = 0; i < this.m_shadowSwordCount; i++)
                this.m_shadowSword[i].active = false;
        }
        else
        {
            for (int i = 0; i < this.m_shadowSwordCount; i++)
                this.m_shadowSword[i].active = true;
            
            // Ageing runs before input handling, so a slot freed this frame can take a new
            // particle in the same frame. At 60 fps a 0.3 second lifetime ends after about 18
            // frames.
            for (int i = 0; i < this.m_shadowSwordCount; i++)
            {
                if (this.m_particleObj[i] == null)
                {
                    continue;
                }
                
                this.m_particleTimer[i] += Time.deltaTime;
                
                // Expiry also requires the pool; slots only get particles when the pool exists.
                if (this.m_particleTimer[i] >= this.m_particleLifeTime && this.m_particlePool != null)
                {
                    this.m_particleTimer[i] = 0;
                    this.m_particlePool.KillObject(this.m_particleObj[i] as GameObject);
                    this.m_particleObj[i] = null;
                }
            }
            
            if (InputManager.GetInstance().IsOnIPhone())
                this.UpdateMovingEffectIPhone();
            else
                this.UpdateMovingEffectMac();
        }
    }
    
    public virtual void UpdateMovingEffectIPhone()
    {
        // Touch i drives sword i; extra touches are ignored, and swords with no touch stay where
        // they were last placed.
        for (int i = 0; i < Input.touchCount && i < this.m_shadowSword.Length; i++)
        {
            this.m_position = Input.GetTouch(i).position;
            var camera = SceneManager.Singleton().GetMainCamera();
            // The camera's absolute z is the depth, so a camera at z = -10 projects the point 10
            // units in front of it.
            this.m_position = camera.ScreenToWorldPoint(new Vector3(
                this.m_position.x,
                this.m_position.y,
                Mathf.Abs(camera.transform.position.z)));
            this.m_shadowSword[i].transform.position = this.m_position;
            
            // A particle spawns only in a free slot, so the trail gains one particle per lifetime,
            // not one per frame.
            if (this.m_particleObj[i] == null && this.m_particlePool != null)
            {
                this.m_particleTimer[i] = 0;
                this.m_particleObj[i] = this.m_particlePool.InitializeObject(this.m_position, new Vector3(0, 0, 0));
            }
        }
    }
    
    public virtual void UpdateMovingEffectMac()
    {
        // The mouse drives only slot 0; any other swords keep their spawn position.
        if (Input.GetMouseButton(0) && this.m_shadowSword.Length > 0)
        {
            this.m_position = Input.mousePosition;
            var camera = SceneManager.Singleton().m_mainCamera;
            this.m_position = camera.ScreenToWorldPoint(new Vector3(
                this.m_position.x,
                this.m_position.y,
                Mathf.Abs(camera.transform.position.z)));
            this.m_shadowSword[0].transform.position = this.m_position;
            
            if (this.m_particleObj[0] == null && this.m_particlePool != null) 
            {
                this.m_particleTimer[0] = 0;
                this.m_particleObj[0] = this.m_particlePool.InitializeObject(this.m_position, new Vector3(0, 0, 0));
            }
        }
    }
    
    public virtual void Main()
    {
    }
}
