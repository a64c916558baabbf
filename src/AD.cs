/*
 * Shows a cycling image advert in a frameless GUI window placed at the screen position of the
 * object named IdPosition. Start converts that position and picks the first image. OnGUI sizes and
 * draws the window, and its callback draws the current image and an untitled button covering the
 * window that opens the URL at the same index. The callback counts its own calls in i and switches
 * image every 300 calls.
 */
using UnityEngine;

[System.Serializable]
public class AD : Page{
	
	public Texture2D[] elratro_log;

	public Texture2D elratro;
		
	public float positionX = Screen.width / 1.8f;
	public float positionY = Screen.height;
	public float bounsX = Screen.width / 3;
	public float bounsY = Screen.height / 5;
	
	public float m_X = 2.9f;
	public float m_Y = 8;
	
	public Rect window;
	
	public GameObject target_position;
	
	public bool windowShow = true;
	
	public string[] Ad_address;
	public Vector2 windowPosition;
	public GUI lable1;
	public int i;
	public int y;
	
	
	public int m_currentID;
    public GUIStyle buttonStyle;
    public label[] ADlabel;

    public GUIStyle LabelStyle;
    public windowRect yanshiWindow;
	
    public override void Start() {
        target_position = GameObject.Find("IdPosition");

        // WorldToScreenPoint measures y from the bottom of the screen. OnGUI flips it, because
        // GUI rects measure y from the top.
        if (target_position)
            windowPosition = camera.WorldToScreenPoint(target_position.transform.position);

        // m_currentID must be a valid index into elratro_log.
        elratro = elratro_log[m_currentID];
	}

    public override void OnGUI() {
        if (windowShow == true) {
            // Window size is a fraction of the screen: with m_X at 2.9 on a 1280 pixel wide
            // screen, bounsX is about 441.
            bounsX = Screen.width / m_X;
            bounsY = Screen.height / m_Y;
            window = new Rect(windowPosition.x, Screen.height - windowPosition.y, bounsX, bounsY);
            // A clear colour hides the window frame. LogoWindow switches back to white so its
            // contents still draw.
            GUI.color = Color.clear;

            window = GUI.Window(0,
                               window,
                               LogoWindow,
                               "");
        }

		if(yanshiWindow.m_windowShow == true)
		{
			// Each m_window value is a divisor of the screen size, so larger values give smaller
			// rectangles nearer the top-left corner.
			yanshiWindow.m_window = new Rect(Screen.width / yanshiWindow.m_window_PositionX, Screen.height / yanshiWindow.m_window_PositionY, Screen.width / yanshiWindow.m_window_BoundsX, Screen.height / yanshiWindow.m_window_BoundsY);
			GUI.depth = 4;
            GUI.color = Color.clear;
			
			yanshiWindow.m_window = GUI.Window(2,
                                             yanshiWindow.m_window,
                                             YanshiWindow,
                                             "");
		}
    }

    public virtual void YanshiWindow(int windowID) {
        GUI.depth = 4;
        GUI.color = Color.white;
    }

    public virtual void LogoWindow(int windowID) {

        i++;
        GUI.color = Color.white;
        GUI.Label(new Rect(Screen.width / ADlabel[0].m_label_PositionX, Screen.height / ADlabel[0].m_label_PositionY, bounsX / ADlabel[0].m_label_BoundsX, bounsY / ADlabel[0].m_label_BoundsY), elratro);

        GUI.depth = 2;

        if (GUI.Button(new Rect(0, y, bounsX, bounsY), "", buttonStyle))
            Application.OpenURL(Ad_address[m_currentID]);
        if (i % 300 == 0) {
            // With three images, i of 600 gives index (600 / 300) % 3 = 2, and i of 900 wraps back
            // to 0.
            m_currentID = (i / 300) % elratro_log.Length;
            elratro = elratro_log[m_currentID];

        }
    }
    public virtual void Update() {
    }
}
