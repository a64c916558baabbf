/*
 * Each frame this moves the renderer's main texture offset by m_moveSpeed per second and bounces
 * each axis back whenever the offset leaves the 0 to 1 range, with texture scale kept at 1.
 */
using UnityEngine;

public class AnimatedTextureExtendedUVTest : MonoBehaviour 
{
	public  int colCount=	4;
	public  int rowCount=	4;
	public  int rowNumber=	0;
	public  int colNumber=	0;
	public  int totalCells= 4;
	public  int fps = 10;
	
	public Vector2 offset;
	public Texture2D m_texture;
	public Vector2 m_moveSpeed = new Vector2(0.002f,0.001f);
	
	// Update is called once per frame
	void Update()
	{
		SetSpriteAnimation(colCount,rowCount,rowNumber,colNumber,totalCells,fps);
	}
	

	public void SetSpriteAnimation(int colCount ,int rowCount ,int rowNumber , int colNumber , int totalCells , int fps)
	{
        // An axis above 1 gets a negative speed and one below 0 a positive speed. The check runs
        // before the step, so the offset can overshoot by one frame's movement.
        if (offset.x > 1 || offset.x < 0)
            m_moveSpeed.x = offset.x > 1 ? -Mathf.Abs(m_moveSpeed.x) : Mathf.Abs(m_moveSpeed.x);

        if (offset.y > 1 || offset.y < 0)
            m_moveSpeed.y = offset.y > 1 ? -Mathf.Abs(m_moveSpeed.y) : Mathf.Abs(m_moveSpeed.y);

        // Example: offset.x 1.0, speed 0.002, deltaTime 0.5 gives 1.001, and the next frame flips
        // the x speed to -0.002.
        offset = new Vector2(offset.x + m_moveSpeed.x * Time.deltaTime, offset.y + m_moveSpeed.y * Time.deltaTime);

        renderer.material.SetTextureOffset ("_MainTex",offset);
		renderer.material.SetTextureScale ("_MainTex", new Vector2(1,1));
	}
}
