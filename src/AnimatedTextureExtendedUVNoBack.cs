/*
 * Each frame this picks a sprite-sheet cell from elapsed time and moves the renderer's main
 * texture offset onto it. The texture scale stays at 1, so the whole texture remains visible and
 * only the offset moves from cell to cell.
 */
using UnityEngine;

public class AnimatedTextureExtendedUVNoBack : MonoBehaviour 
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
		// totalCells and colCount must not be zero, because the integer modulo and division below
		// throw on zero.
		int index			= (int)(Time.time * fps);       
		// repeat when exhausting all cells
		index 	= index %totalCells;				
		
		// Size of every cell
		Vector2 size		= new Vector2( 1.0f/colCount , 1.0f/rowCount );
		
		// split into horizontal and vertical index
		int uIndex 			= index % colCount;
		int vIndex 			= index / colCount;
		// Example: colCount 4, rowCount 4, rowNumber 0, colNumber 0, index 5 gives uIndex 1,
		// vIndex 1 and offset (0.25, 1 - 0.25 - 0.25 = 0.5).
		offset				= new Vector2((uIndex+colNumber)*size.x, 1-size.y-(vIndex+rowNumber)*size.y);
		
        renderer.material.SetTextureOffset ("_MainTex",offset);
		renderer.material.SetTextureScale ("_MainTex", new Vector2(1,1));
	}
}
