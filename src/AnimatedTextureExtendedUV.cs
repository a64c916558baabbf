using UnityEngine;

public class AnimatedTextureExtendedUV : MonoBehaviour 
{
	public  int colCount=	4;
	public  int rowCount=	4;
	public  int rowNumber=	0;
	public  int colNumber=	0;
	public  int totalCells= 4;
	public  int fps = 10;
	
	public Vector2 offset;
	
	// Update is called once per frame
	void Update()
	{
		SetSpriteAnimation(colCount,rowCount,rowNumber,colNumber,totalCells,fps);
	}
	

	/// <summary>
	/// colCount, rowCount and totalCells must be above zero, because integer modulo by zero throws.
	/// </summary>
	public void SetSpriteAnimation(int colCount ,int rowCount ,int rowNumber , int colNumber , int totalCells , int fps)
	{
		// Example: fps 10 at time 1.25 s gives index 12, and 12 % 4 = 0.
		int index			= (int)(Time.time * fps);       
		// repeat when exhausting all cells
		index 	= index %totalCells;				
		
		// Size of every cell
		Vector2 size		= new Vector2( 1.0f/colCount , 1.0f/rowCount );
		
		// split into horizontal and vertical index
		int uIndex 			= index % colCount;
		// Example: index 5 on a 4x4 sheet gives u 1, v 1 and offset (0.25, 0.5).
		int vIndex 			= index / colCount;
		
		// build offset
		// v coordinate is the bottom of the image in opengl so we need to invert.
		offset				= new Vector2((uIndex+colNumber)*size.x, 1-size.y-(vIndex+rowNumber)*size.y);
		
        renderer.material.SetTextureOffset ("_MainTex",offset);
		// Scale shows a single cell.
		renderer.material.SetTextureScale ("_MainTex", size);
	}
}
