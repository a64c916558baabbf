/*
 * Draws a fixed label in the bottom-right corner of the screen on every GUI pass; the other fields
 * hold GUI values that can be edited in the inspector.
 */
using UnityEngine;

public class TestHpBar : MonoBehaviour 
{
	public Vector2 m_pos = new Vector2(10.0f, 10.0f);
	public Texture2D icon;
	
	/*
	 * Value you wish to adjust 
	 */ 
	private string textFieldStr = "Input here";
	private bool toggleBool = false;
	public int toolbarInt = 0;
	public string[] toolbarStrings = {"Toolbar1", "Toolbar2", "Toolbar3"};
	public int selectionGridInt = 0;
	public string[] selectionStrings = {"Grid 1", "Grid 2", "Grid 3", "Grid 4"};
	public float hSliderValue = 0.0f;
    public GUISkin m_customSkin;
	
	public Color m_colorStamina;

    //McHeadIco
    private Vector2 m_mcHeadIcoPosition_iphone = new Vector2(10.0f, 10.0f);
    private Vector2 m_mcHeadIcoScale_iphone = new Vector2(50.0f, 50.0f);
    private Vector2 m_mcHeadIcoScale_ipad = new Vector2(100.0f, 100.0f);

    public GUIStyle customButton;

	public Vector2 scrollViewVector = Vector2.zero;
	public string innerText = "I am inside the ScrollView";
	
	
	void Update () 
	{
	}
	
	void Start()
	{
	}
	
	void OnGUI ()
	{
        // Subtracting the 200×20 rect's size from the screen width and height keeps the label in
        // the corner at any resolution.
        GUI.Label (new Rect(Screen.width-200,Screen.height-20,200,20), " copyright@dravenix 2011 ");
	}
}
