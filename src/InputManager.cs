/*
 * Turns raw touch, mouse, keyboard and on-screen gamepad input into gesture codes from ETouchEnum
 * and hands them, packed in InputInfo, to every ControllableActor passed to Register. Update
 * drives it each frame: keyboard mappings are always read, then either the three Joystick buttons
 * are polled or, on phones, a small state machine runs TouchesBegan, TouchesMoved and TouchesEnded
 * across frames, classifying swipes and taps from start and end points. Actors also poll it for
 * continuous movement through the IsTrigger methods, which compare the pointer with the main
 * actor's screen position. Gesture state lives in instance fields and is reset by Init, reached
 * through ClearInput after each ended touch sequence, a cancel or a pause.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class InputManager : InputBase
{
    /// <summary>
    /// Values are distinct powers of two, but m_touchType holds only one of them at a time and is
    /// compared with ==; UpdateKeyInput and UpdateGamePad reuse swipe and tap codes for key and
    /// button presses, so a value does not always mean a real gesture.
    /// </summary>
    [Serializable]
    public enum ETouchEnum
    {
        TouchUnknown = 0,
        TouchTap = 1,
        TouchDoubleTap = 2,
        TouchDrag = 4,
        TouchMultitouchTap = 8,
        TouchMultitouchDoubleTap = 16,
        TouchSwipeLeft = 32,
        TouchSwipeRight = 64,
        TouchSwipeUp = 128,
        TouchSwipeDown = 256,
        TouchPinchIn = 512,
        TouchPinchOut = 1024,
        TouchDoubleSwipeLeft = 2048,
        TouchDoubleSwipeRight = 4096,
        TouchDoubleSwipeUp = 8192,
        TouchDoubleSwipeDown = 16384,
        TouchSwipeOblique = 32768,
        TouchDoubleSwipeOblique = 65536,
        TouchStationary = 131072,
        TouchMultiStationary = 262144,
        ForceTo32Bytes = 2147483647
    }

    /// <summary>
    /// Screen-pixel distance a finger must travel along one axis from its start before TouchesMoved
    /// files it as a swipe; it applies to both one- and two-finger swipes.
    /// </summary>
    public int m_swipeDragMin = 150;
    /// <summary>
    /// Off-axis tolerance for each finger in a two-finger swipe.
    /// </summary>
    public int m_doubleSwipeDragMax = 100;
    /// <summary>
    /// Off-axis tolerances for one-finger swipes: the vertical limit applies to left and right
    /// swipes, the horizontal one to up and down swipes.
    /// </summary>
    public int m_dragLimitMaxHorizontal = 50;
    public int m_dragLimitMaxVertical = 50;
    public int m_minPinch = 8;
    /// <summary>
    /// Straight-line start-to-end distance that makes a one-finger move an oblique swipe;
    /// TouchesEnded halves it per finger for a two-finger oblique swipe, so with 100 each finger
    /// needs 50.
    /// </summary>
    public float m_swipeStartEndMin = 100f;

    public float m_keyPointDistanceMin = 6f;
    /// <summary>
    /// Bounds used by CheckObliqueLine: it needs at least m_keyPointLimitMin slopes and fewer than
    /// m_keyPointLimitMax, and all must stay within m_keyPointSlopeErrorMax of the first.
    /// </summary>
    public int m_keyPointLimitMin = 2;
    int m_keyPointLimitMax = 15;
    public float m_keyPointSlopeErrorMax = 0.35f;

    public float m_touchInputCheckMovingTime = 0.3f;
    /// <summary>
    /// After an IMGUI control was hot, GetInputCount reports zero phone touches for this many
    /// seconds, counted down by Update, so a finger that just used a button does not also move the
    /// actor.
    /// </summary>
    public float m_touchInputUiDelayTime = 0.1f;
    float m_touchInputUiDelayTimer;

    float m_touchInputCheckMovingTimer;

    UnityScript.Lang.Array m_keyPointSlopeArray;
    /// <summary>
    /// Actors that receive every dispatched InputInfo, filled by Register.
    /// </summary>
    UnityScript.Lang.Array m_registers;
    /// <summary>
    /// Per-finger start and end positions of the current gesture, indexed 0 and 1, sized by
    /// m_maxInputCount in Awake.
    /// </summary>
    Vector2[] m_startPoints;
    Vector2[] m_endPoints;

    /// <summary>
    /// Caps how many touches are tracked; every touch loop stops at this count, so a third finger
    /// is ignored.
    /// </summary>
    int m_maxInputCount = 2;
    Vector2 m_currentPoint1;
    Vector2 m_currentPoint2;
    float m_dx1;
    float m_dy1;
    float m_dx2;
    float m_dy2;

    /// <summary>
    /// Holds one ETouchEnum value as an int; it stays TouchUnknown until a gesture is recognised,
    /// and OnTouchesEnded sends nothing while it is TouchUnknown.
    /// </summary>
    int m_touchType = (int)ETouchEnum.TouchUnknown;
    /// <summary>
    /// Frames seen in the current touch sequence: 1 after TouchesBegan, plus one per TouchesMoved
    /// call.
    /// </summary>
    int m_pointCount = 0;
    bool m_multiTouch;
    /// <summary>
    /// m_finished turns true once TouchesMoved has classified a swipe, which makes UpdateTouchInput
    /// close the sequence on its next touch frame; m_started marks that a sequence is open.
    /// </summary>
    bool m_finished;
    bool m_started;
    /// <summary>
    /// Both gate the phone and stick movement triggers; Init restores them, so
    /// ForceStopTirggerMoveOnce lasts only until the next Init.
    /// </summary>
    bool m_canTriggerMove = true;
    bool m_forceStopTriggerMove;

    Actor m_mainActor = null;

    [NonSerialized]
    static InputManager m_instance = null;

    /// <summary>
    /// Returns the instance that Awake accepted, or null before Awake or after that instance is
    /// destroyed.
    /// </summary>
    public static InputManager GetInstance()
    {
        return m_instance;
    }

    public GameObject m_joyStickObj = null;
    public GameObject m_attackButtonObj = null;
    public GameObject m_jumpButtonObj = null;

    Joystick m_joyStick = null;
    Joystick m_attackButton = null;
    Joystick m_jumpButton = null;
    int m_updateCount = 0;

    /// <summary>
    /// Only the first instance sets up m_registers and the point arrays; a later one logs an error
    /// and leaves them unset.
    /// </summary>
    public virtual void Awake()
    {
        if (m_instance == null)
        {
            m_registers = new UnityScript.Lang.Array();
            m_instance = this;

            m_startPoints = new Vector2[m_maxInputCount];
            m_endPoints = new Vector2[m_maxInputCount];
        }
        else
        {
            Debug.LogError("Singleton InputManager should not be created more than once.");
        }
    }

    /// <summary>
    /// Objects without a ControllableActor component are skipped; the same actor registered twice
    /// receives each input twice.
    /// </summary>
    public virtual void Register(GameObject gameObject)
    {
        ControllableActor controlActor = gameObject.GetComponent(typeof(ControllableActor)) as ControllableActor;
        if (controlActor)
            m_registers.Push(controlActor);
    }


    public virtual void OnDestroy()
    {
        // Only the instance Awake took clears the static reference, not a duplicate it rejected.
        if (m_instance == this)
            m_instance = null;
    }

    /// <summary>
    /// Needs the scene's main actor and all three button objects to be set; without the gamepad
    /// option the buttons are hidden, but their Joystick components are still read by
    /// IsTriggerClimbUp and IsTriggerClimbDown.
    /// </summary>
    public virtual void Start()
    {
        m_mainActor = SceneManager.Singleton().GetMainActor();

        this.m_joyStick = m_joyStickObj.GetComponent(typeof(Joystick)) as Joystick;
        this.m_attackButton = m_attackButtonObj.GetComponent(typeof(Joystick)) as Joystick;
        this.m_jumpButton = m_jumpButtonObj.GetComponent(typeof(Joystick)) as Joystick;

        if (!GameOptionsManager.Singleton().IsUseGamePad()) {
            this.m_joyStickObj.active = false;
            this.m_attackButtonObj.active = false;
            this.m_jumpButtonObj.active = false;
        }

        Init();
    }

    /// <summary>
    /// Resets to an empty, unstarted sequence with movement triggers re-enabled; ClearInput simply
    /// calls this.
    /// </summary>
    public virtual void Init()
    {
        m_multiTouch = false;
        m_finished = false;
        m_touchType = (int)ETouchEnum.TouchUnknown;
        m_pointCount = 0;
        m_started = false;
        m_canTriggerMove = true;
        m_forceStopTriggerMove = false;
    }

    public virtual bool IsMultipleTouchEnabled()
    {
        return true;
    }

    public virtual bool IsOnIPhone()
    {
        return SceneManager.Singleton().IsPlatform_Phone();
    }

    /// <summary>
    /// Opens a touch sequence: records where up to two fingers started, with end points equal to
    /// start points until a move is seen.
    /// </summary>
    public virtual void TouchesBegan()
    {
        m_touchType = (int)ETouchEnum.TouchUnknown;
        m_finished = false;
        m_multiTouch = Input.touchCount > 1 ? true : false;

        for (int i = 0; i < Input.touchCount && i < m_maxInputCount; ++i)
        {
            m_startPoints[i] = Input.GetTouch(i).position;
            m_endPoints[i] = m_startPoints[i];
        }

        m_pointCount = 1;
    }


    /// <summary>
    /// Called on each later frame of a sequence; measures each finger as start minus current
    /// position, so a positive m_dx1 means the finger moved toward smaller x and a positive m_dy1
    /// toward smaller y, then re-classifies the gesture from scratch.
    /// </summary>
    public virtual void TouchesMoved()
    {
        ++m_pointCount;

        if (Input.touchCount > 1)
        {
            m_currentPoint1 = Input.GetTouch(0).position;
            m_currentPoint2 = Input.GetTouch(1).position;
            // A second finger that lands mid-sequence gets its start point here, so its travel is
            // measured from when it arrived, not from the first finger's start.
            if (!m_multiTouch)
            {
                m_multiTouch = true;
                m_startPoints[1] = m_currentPoint2;
                m_endPoints[1] = m_currentPoint2;
            }

            m_dx1 = m_startPoints[0].x - m_currentPoint1.x;
            m_dy1 = m_startPoints[0].y - m_currentPoint1.y;
            m_dx2 = m_startPoints[1].x - m_currentPoint2.x;
            m_dy2 = m_startPoints[1].y - m_currentPoint2.y;

            m_endPoints[0] = m_currentPoint1;
            m_endPoints[1] = m_currentPoint2;

            m_finished = true;
            // Both fingers must pass the swipe threshold on the same axis and in the same
            // direction while staying under the off-axis limit; for example deltas of (160, 20)
            // and (170, -30) give TouchDoubleSwipeLeft.
            if (m_dx1 > (float)m_swipeDragMin &&
                Mathf.Abs(m_dy1) < (float)m_doubleSwipeDragMax &&
                m_dx2 > (float)m_swipeDragMin &&
                Mathf.Abs(m_dy2) < (float)m_doubleSwipeDragMax)
            {
                m_touchType = (int)ETouchEnum.TouchDoubleSwipeLeft;
            }
            else if (-m_dx1 > (float)m_swipeDragMin &&
                     Mathf.Abs(m_dy1) < (float)m_doubleSwipeDragMax &&
                     -m_dx2 > (float)m_swipeDragMin &&
                     Mathf.Abs(m_dy2) < (float)m_doubleSwipeDragMax)
            {
                m_touchType = (int)ETouchEnum.TouchDoubleSwipeRight;
            }
            else if (m_dy1 > (float)m_swipeDragMin &&
                     Mathf.Abs(m_dx1) < (float)m_doubleSwipeDragMax &&
                     m_dy2 > (float)m_swipeDragMin &&
                     Mathf.Abs(m_dx2) < (float)m_doubleSwipeDragMax)
            {
                m_touchType = (int)ETouchEnum.TouchDoubleSwipeUp;
            }
            else if (-m_dy1 > (float)m_swipeDragMin &&
                     Mathf.Abs(m_dx1) < (float)m_doubleSwipeDragMax &&
                     -m_dy2 > (float)m_swipeDragMin &&
                     Mathf.Abs(m_dx2) < (float)m_doubleSwipeDragMax)
            {
                m_touchType = (int)ETouchEnum.TouchDoubleSwipeDown;
            }
            else
            {
                // With no two-finger match m_finished goes back to false, so the sequence stays
                // open and the next frame tries again with larger deltas.
                m_finished = false;
            }
        }
        else if (Input.touchCount == 1)
        {
            m_currentPoint1 = Input.GetTouch(0).position;
            // Dropping back to one finger leaves multi-touch mode, so TouchesEnded will treat the
            // sequence as single-touch.
            m_multiTouch = false;
            m_dx1 = m_startPoints[0].x - m_currentPoint1.x;
            m_dy1 = m_startPoints[0].y - m_currentPoint1.y;

            m_finished = true;
            m_endPoints[0] = m_currentPoint1;
            // Example: start (500, 300) and current (320, 310) give m_dx1 = 180 and m_dy1 = -10;
            // 180 > 150 and 10 < 50, so TouchSwipeLeft.
            if (m_dx1 > (float)m_swipeDragMin &&
                Mathf.Abs(m_dy1) < (float)m_dragLimitMaxVertical)
            {
                m_touchType = (int)ETouchEnum.TouchSwipeLeft;
            }
            else if (-m_dx1 > (float)m_swipeDragMin &&
                     Mathf.Abs(m_dy1) < (float)m_dragLimitMaxVertical)
            {
                m_touchType = (int)ETouchEnum.TouchSwipeRight;
            }
            else if (m_dy1 > (float)m_swipeDragMin &&
                     Mathf.Abs(m_dx1) < (float)m_dragLimitMaxHorizontal)
            {
				m_touchType = (int)ETouchEnum.TouchSwipeUp;
            }
            else if (-m_dy1 > (float)m_swipeDragMin &&
                     Mathf.Abs(m_dx1) < (float)m_dragLimitMaxHorizontal)
            {
                m_touchType = (int)ETouchEnum.TouchSwipeDown;
            }
            else if (Vector2.Distance(m_startPoints[0], m_endPoints[0]) >= (float)m_swipeStartEndMin)
            {
                // Fallback when no axis test passes: with the defaults a straight 120-pixel
                // horizontal move fails the 150 test but its distance of 120 reaches 100, so it
                // becomes TouchSwipeOblique, and a move of (80, 80), about 113, qualifies too.
                m_touchType = (int)ETouchEnum.TouchSwipeOblique;
            }
            else
            {
                m_finished = false;
            }
        }
    }

    /// <summary>
    /// Decides the final type when the sequence closes: a one-finger swipe found by TouchesMoved is
    /// kept, taps are read from Unity's tapCount, then the result is sent and all state is reset.
    /// </summary>
    public virtual void TouchesEnded()
    {
        // A single finger that never formed a swipe counts as a tap; only tapCount 2 yields
        // TouchDoubleTap, so a lone tap ends as TouchUnknown and sends nothing.
        if (!m_finished && !m_multiTouch)
        {
            m_touchType = (int)ETouchEnum.TouchUnknown;
            for (int i = 0; i < Input.touchCount && i < m_maxInputCount; ++i)
            {
                if (Input.GetTouch(i).tapCount == 2)
                {
                    m_touchType = (int)ETouchEnum.TouchDoubleTap;
                    break;
                }
            }
        }

        // A double tap by either tracked finger overrides whatever TouchesMoved found, including a
        // two-finger swipe.
        if (m_multiTouch || Input.touchCount > 1)
        {
            for (int i = 0; i < Input.touchCount && i < m_maxInputCount; ++i)
            {
                if (Input.GetTouch(i).tapCount == 2)
                {
                    m_touchType = (int)ETouchEnum.TouchMultitouchDoubleTap;
                    break;
                }
            }

            // Needs at least one move frame, and each finger must have travelled half of
            // m_swipeStartEndMin, 50 pixels with the default.
            if (m_touchType == (int)ETouchEnum.TouchUnknown && m_pointCount > 1)
            {
                if (Vector2.Distance(m_startPoints[0], m_endPoints[0]) >= (float)m_swipeStartEndMin / 2 &&
                    Vector2.Distance(m_startPoints[1], m_endPoints[1]) >= (float)m_swipeStartEndMin / 2)
                {
                    m_touchType = (int)ETouchEnum.TouchDoubleSwipeOblique;
                }
            }
        }

        // ClearInput has to come after dispatch because OnTouchesEnded reads m_touchType,
        // m_multiTouch and the point arrays.
        OnTouchesEnded();
        ClearInput();
    }

    /// <summary>
    /// Sends nothing for TouchUnknown; otherwise copies the fingers' points into a fresh InputInfo
    /// and passes that same object to each registered actor in registration order.
    /// </summary>
    public virtual void OnTouchesEnded()
    {
        if (m_touchType != (int)ETouchEnum.TouchUnknown)
        {
            InputInfo inputInfo = new InputInfo();
            inputInfo.m_inputType = m_touchType;
            // A multi-touch gesture reports m_maxInputCount fingers, a single-touch one reports 1.
            inputInfo.m_touchCount = m_multiTouch ? m_maxInputCount : 1;
            inputInfo.m_startPoints = new Vector2[inputInfo.m_touchCount];
            inputInfo.m_endPoints = new Vector2[inputInfo.m_touchCount];

            int i = 0;
            for (i = 0; i < inputInfo.m_touchCount && i < m_maxInputCount; ++i)
            {
                inputInfo.m_startPoints[i] = m_startPoints[i];
                inputInfo.m_endPoints[i] = m_endPoints[i];
            }

            for (i = 0; i < m_registers.length; ++i)
                (m_registers[i] as ControllableActor).ApplyInput(inputInfo);
        }
    }

    /// <summary>
    /// Returns the y difference divided by the segment length, the sine of the line's angle,
    /// between -1 and 1; A (3, 4) and B (0, 0) give 4 / 5 = 0.8, while equal points give 0 / 0,
    /// which is NaN.
    /// </summary>
    public virtual float Slope(Vector2 pointA, Vector2 pointB)
    {
        float x = pointA.x - pointB.x;
        float y = pointA.y - pointB.y;
        float lengthAB = Mathf.Sqrt(x * x + y * y);
        float slope = y / lengthAB;

        return slope;
    }

    /// <summary>
    /// Accepts a stroke as one straight line when the slope count is in range and every slope lies
    /// within m_keyPointSlopeErrorMax of the first; for 0.5, 0.6, 0.9 the gap of 0.4 exceeds 0.35,
    /// so it fails.
    /// </summary>
    public virtual bool CheckObliqueLine(UnityScript.Lang.Array keyPointSlopeArray)
    {
        if (keyPointSlopeArray.length >= m_keyPointLimitMin &&
            keyPointSlopeArray.length < m_keyPointLimitMax)
        {
            int i = 0;
            string tempString = "";
            for (i = 0; i < keyPointSlopeArray.length; ++i)
                tempString += "Slope " + i + " : " + keyPointSlopeArray[i] + " ** ";

            // Entries are read back through ToString and float.Parse because the UnityScript Array
            // stores them as objects.
            float tempTotalSlope = float.Parse(keyPointSlopeArray[0].ToString());
            for (int n = 1; n < keyPointSlopeArray.length; ++n)
            {
                if (Mathf.Abs(tempTotalSlope - float.Parse(keyPointSlopeArray[n].ToString())) > m_keyPointSlopeErrorMax)
                {
                    // On failure the start point jumps to the current end point, so the next
                    // stroke is measured from here.
                    m_keyPointSlopeArray[0] = new UnityScript.Lang.Array();
                    m_startPoints[0] = m_endPoints[0];
                    return false;
                }
                // Reloads the first slope on each pass, so every entry is compared with entry 0,
                // not with its neighbour.
                tempTotalSlope = float.Parse(keyPointSlopeArray[0].ToString());
            }

            return true;
        }
        return false;
    }

    /// <summary>
    /// On phones it reports no touches, or the on-screen stick's own idle flag when the gamepad is
    /// used; elsewhere it needs both joystick axes exactly zero and no key held.
    /// </summary>
    public virtual bool IsNoInput()
    {
        if (IsOnIPhone())
        {
            if (!GameOptionsManager.Singleton().IsUseGamePad()) {
                return Input.touchCount == 0;
            }else {
                return m_joyStick.m_noInput;
            }
        }
        else
        {
            bool result = Mathf.Abs(Input.GetAxis(EInputStringName.JoystickX.ToString())) == 0;
            if (result)
            {
                result = !Input.anyKey;
            }
            if (result)
            {
                result = Mathf.Abs(Input.GetAxis(EInputStringName.JoystickY.ToString())) == 0;
            }
            return result;
        }
    }

    public virtual bool InLeftArea(Vector2 pos)
    {
        // Compares the screen x with the screen projection of the actor's left edge, its position
        // minus half its scale.x; if that edge projects to x 370, a touch at x 200 counts, and so
        // does one at exactly 370. The mirror test below uses the right edge.
        return pos.x <= SceneManager.Singleton().GetMainCamera().WorldToScreenPoint(m_mainActor.GetPhysics().GetPosition() - new Vector3(m_mainActor.GetActorInfo().scale.x / 2, 0, 0)).x;
    }

    public virtual bool InRightArea(Vector2 pos)
    {
        return pos.x >= SceneManager.Singleton().GetMainCamera().WorldToScreenPoint(m_mainActor.GetPhysics().GetPosition() + new Vector3(m_mainActor.GetActorInfo().scale.x / 2, 0, 0)).x;
    }

    /// <summary>
    /// Tells whether the actor should run left this frame. On phones a negative joystick axis is
    /// checked first; otherwise the on-screen stick decides when the gamepad is on, and plain touch
    /// needs exactly one finger, left of the actor and moving. Elsewhere the A key, the left mouse
    /// button with the pointer left of the actor, or a negative axis all count.
    /// </summary>
    public virtual bool IsTriggerRunningLeft()
    {
        if (IsOnIPhone())
        {
            if (GetInputJoystickNameNegative(EInputStringName.JoystickX.ToString(), 0))
            {
				if (Input.GetKey(KeyCode.A))
				{
					return true;
				}
				if (GetInputCount() == 1)
				{
					if (InLeftArea(Input.mousePosition))
					{
						return true;
					}
				}
				
				return GetInputJoystickNameNegative(EInputStringName.JoystickX.ToString(), 0);
            }

            if (GameOptionsManager.Singleton().IsUseGamePad ())
            {
                return m_canTriggerMove && (m_forceStopTriggerMove == false) && m_joyStick.m_left;
            }

            // Touch running is suppressed while m_canTriggerMove is false or a forced stop is
            // pending.
            if (m_canTriggerMove && (m_forceStopTriggerMove == false))
            {
                if (GetInputCount() == 1 && InLeftArea(Input.GetTouch(0).position) && (Input.GetTouch(0).phase == TouchPhase.Moved))
                    return true;
            }

            return false;
        }

		if (Input.GetKey(KeyCode.A))
		{
			return true;
		}
		// On desktop GetInputCount is 1 only while the left mouse button is held without the right
		// one.
		if (GetInputCount() == 1)
		{
			if (InLeftArea(Input.mousePosition))
			{
				return true;
			}
		}
		
		return GetInputJoystickNameNegative(EInputStringName.JoystickX.ToString(), 0);
    }

    /// <summary>
    /// Mirror of IsTriggerRunningLeft for the right side, using the D key, InRightArea and a
    /// positive axis.
    /// </summary>
    public virtual bool IsTriggerRunningRight()
    {
        if (IsOnIPhone())
        {
            if (GetInputJoystickNamePositive(EInputStringName.JoystickX.ToString(), 0))
            {
				if (Input.GetKey(KeyCode.D))
				{
					return true;
				}
				if (GetInputCount() == 1)
				{
					if (InRightArea(Input.mousePosition))
					{
						return true;
					}
				}
				if (GetInputJoystickNamePositive(EInputStringName.JoystickX.ToString(), 0))
				{
					return true;
				}
				return false;
            }

            if (GameOptionsManager.Singleton().IsUseGamePad())
            {
                return m_canTriggerMove && (m_forceStopTriggerMove == false) && m_joyStick.m_right;
            }

            if (m_canTriggerMove && (m_forceStopTriggerMove == false))
            {
                if (GetInputCount() == 1 && InRightArea(Input.GetTouch(0).position) && (Input.GetTouch(0).phase == TouchPhase.Moved))
                    return true;
            }

            return false;
        }

        
		if (Input.GetKey(KeyCode.D))
		{
			return true;
		}
		if (GetInputCount() == 1)
		{
			if (InRightArea(Input.mousePosition))
			{
				return true;
			}
		}
		if (GetInputJoystickNamePositive(EInputStringName.JoystickX.ToString(), 0))
		{
			return true;
		}
		return false;
    }

    /// <summary>
    /// Walking needs two inputs where running needs one: two fingers on phones, or on desktop the
    /// right mouse button, for which GetInputCount reports 2; the Q key also counts, and on phones
    /// with the gamepad on it never triggers.
    /// </summary>
    public virtual bool IsTriggerWalkingLeft()
    {
        if (IsOnIPhone())
        {
            if (GameOptionsManager.Singleton().IsUseGamePad())
                return false;

            if (m_canTriggerMove && (m_forceStopTriggerMove == false))
            {
                // Both fingers must be left of the actor, and the second finger's phase decides
                // whether it is moving.
                if (GetInputCount() >= 2 && InLeftArea(Input.GetTouch(0).position) && InLeftArea(Input.GetTouch(1).position) && (Input.GetTouch(1).phase == TouchPhase.Moved))
                    return true;
            }

            return false;
        }

		if (Input.GetKey(KeyCode.Q))
		{
			return true;
		}
		if (GetInputCount() == 2)
		{
			if (InLeftArea(Input.mousePosition))
			{
				return true;
			}
		}
		return false;
    }

    public virtual bool IsTriggerWalkingRight()
    {
		
        if (IsOnIPhone())
        {
            if (GameOptionsManager.Singleton().IsUseGamePad())
                return false;

            if (m_canTriggerMove && (m_forceStopTriggerMove == false))
            {
                // Both fingers must be right of the actor, and here the first finger's phase
                // decides whether it is moving.
                if (GetInputCount() >= 2 && InRightArea(Input.GetTouch(0).position) && InRightArea(Input.GetTouch(1).position) && (Input.GetTouch(0).phase == TouchPhase.Moved))
                    return true;
            }

            return false;
        }

		

		// On desktop the E key, or the right mouse button with the pointer right of the actor,
		// triggers this.
		if (Input.GetKey(KeyCode.E))
		{
			return true;
		}
		if (GetInputCount() == 2)
		{
			if (InRightArea(Input.mousePosition))
			{
				return true;
			}
		}
		return false;
    }

    /// <summary>
    /// Climbing reads the on-screen stick directly, whether or not the gamepad option is on, gated
    /// like the other movement triggers.
    /// </summary>
    public virtual bool IsTriggerClimbUp()
    {
        return m_canTriggerMove && (m_forceStopTriggerMove == false) && m_joyStick.m_up;
    }

    public virtual bool IsTriggerClimbDown()
    {
        return m_canTriggerMove && (m_forceStopTriggerMove == false) && m_joyStick.m_down;
    }

    /// <summary>
    /// True only while m_canTriggerMove is false; Init and CheckEnded set it back to true.
    /// </summary>
    public virtual bool IsTriggerStopMoving()
    {
        return !(m_canTriggerMove); 
    }

    public virtual void ClearInput()
    {
        Init();
    }

    /// <summary>
    /// The flag blocks touch and stick movement triggers until Init next runs, through a closed or
    /// cancelled touch sequence or a pause.
    /// </summary>
    public virtual void ForceStopTirggerMoveOnce()
    {
        m_forceStopTriggerMove = true;
    }

    /// <summary>
    /// Looks only at the first m_maxInputCount touches; a cancel on any of them makes
    /// UpdateTouchInput drop the whole sequence.
    /// </summary>
    public virtual bool CheckCancelled()
    {
        for (int i = 0; i < Input.touchCount && i < m_maxInputCount; ++i)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Canceled)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Any tracked finger lifting closes the sequence and, as a side effect, re-enables movement
    /// triggers.
    /// </summary>
    public virtual bool CheckEnded()
    {
        for (int i = 0; i < Input.touchCount && i < m_maxInputCount; ++i)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Ended)
            {
                m_canTriggerMove = true;
                return true;
            }
        }
        return false;
    }

    public virtual void UpdateKeyInput()
    {
        int inputType = (int)ETouchEnum.TouchUnknown;
        
		if (Input.GetKeyDown(KeyCode.K) || Input.GetButtonDown(EInputStringName.Jump.ToString()))
		{
			inputType = (int)ETouchEnum.TouchDoubleTap;
		}
		else if (Input.GetKeyDown(KeyCode.J) || Input.GetButtonDown(EInputStringName.Fire1.ToString()))
		{
			inputType = (int)ETouchEnum.TouchSwipeRight;
		}
		else if (Input.GetKeyDown(KeyCode.U) || Input.GetButtonDown(EInputStringName.Skill1.ToString()))
		{
			inputType = (int)ETouchEnum.TouchSwipeDown;
		}
		else if (Input.GetKeyDown(KeyCode.I)||Input.GetButtonDown(EInputStringName.Skill2.ToString()))
		{
			inputType = (int)ETouchEnum.TouchSwipeUp;
		}
		// Runs after that chain and overrides it, so pressing Skill1 and Skill2 in the same frame
		// yields TouchDoubleSwipeRight rather than TouchSwipeDown.
		if (Input.GetKeyDown(KeyCode.O) || (Input.GetButtonDown(EInputStringName.Skill1.ToString()) && Input.GetButtonDown(EInputStringName.Skill2.ToString())))
		{
			inputType = (int)ETouchEnum.TouchDoubleSwipeRight;
		}

        InputInfo inputInfo = new InputInfo();
        inputInfo.m_inputType = inputType;
        
		// Here m_touchCount carries state rather than fingers: 1 while a run trigger is active, 2
		// otherwise, and the point arrays keep default zero vectors.
		inputInfo.m_touchCount=(IsTriggerRunningRight()||IsTriggerRunningLeft())?1:2;

        inputInfo.m_startPoints = new Vector2[inputInfo.m_touchCount];
        inputInfo.m_endPoints = new Vector2[inputInfo.m_touchCount];

        // Nothing is dispatched when no key matched, though the InputInfo is still built.
        if (inputType != (int)ETouchEnum.TouchUnknown)
        {
            for (int i = 0; i < m_registers.length; ++i)
                (m_registers[i] as ControllableActor).ApplyInput(inputInfo);
        }
    }

    /// <summary>
    /// A state machine over frames with at least one touch: a cancel clears, an open sequence with
    /// a lifted finger or a classified swipe is closed, a new one is opened, or else the moves are
    /// measured. Frames with no touches change nothing.
    /// </summary>
    public virtual void UpdateTouchInput()
    {
        if (Input.touchCount > 0)
        {
            if (CheckCancelled()) {
                ClearInput();
                return;
            }
            // Because this check comes before TouchesMoved, a swipe classified in one frame is
            // dispatched on the next frame that still has a touch.
            if (m_started && (CheckEnded() || m_finished)) {
                TouchesEnded();
                m_started = false;
                return;
            }
            // Opening takes the whole frame; movement is first measured on the following frame.
            if (!m_started) {
                m_started=true;
				TouchesBegan();

                return;
            } 
            TouchesMoved();
        }
    }

    /// <summary>
    /// Polls the attack and jump buttons: attack normally sends TouchSwipeRight like the J key,
    /// jump sends TouchDoubleTap like the K key, and both can fire in the same frame.
    /// </summary>
    public virtual void UpdateGamePad()
    {
        int inputType = (int)ETouchEnum.TouchUnknown;

        // When climbing up or down, the attack button sends the climb action instead of a normal
        // attack.
        if (m_attackButton.IsFingerJustDown()) {

            if (IsTriggerClimbUp()) {
                inputType = (int)ETouchEnum.TouchSwipeDown;
                InputInfo inputInfo = new InputInfo();
                inputInfo.m_inputType = inputType;
                
                inputInfo.m_touchCount = (IsTriggerRunningRight()||IsTriggerRunningLeft())?1:2;
                
                inputInfo.m_startPoints = new Vector2[inputInfo.m_touchCount];
                inputInfo.m_endPoints = new Vector2[inputInfo.m_touchCount];    
                
                for (int i = 0; i < m_registers.length; ++i)
                    (m_registers[i] as ControllableActor).ApplyInput(inputInfo);
            }else if (IsTriggerClimbDown()) {
                inputType = (int)ETouchEnum.TouchSwipeUp;
                InputInfo inputInfo = new InputInfo();
                inputInfo.m_inputType = inputType;
                
                inputInfo.m_touchCount = (IsTriggerRunningRight()||IsTriggerRunningLeft())?1:2;
                
                inputInfo.m_startPoints = new Vector2[inputInfo.m_touchCount];
                inputInfo.m_endPoints = new Vector2[inputInfo.m_touchCount];    
                
                for (int i = 0; i < m_registers.length; ++i)
                    (m_registers[i] as ControllableActor).ApplyInput(inputInfo);
            }
            else
            {
                inputType = (int)ETouchEnum.TouchSwipeRight;
                InputInfo inputInfo = new InputInfo();
                inputInfo.m_inputType = inputType;
                
                inputInfo.m_touchCount = (IsTriggerRunningRight()||IsTriggerRunningLeft())?1:2;
                
                inputInfo.m_startPoints = new Vector2[inputInfo.m_touchCount];
                inputInfo.m_endPoints = new Vector2[inputInfo.m_touchCount];    
                
                for (int i = 0; i < m_registers.length; ++i)
                    (m_registers[i] as ControllableActor).ApplyInput(inputInfo);
            }
        } else
        if (m_attackButton.IsFingerJustLastForSecond1Point5()) {
            // The long-hold path runs only on frames where the attack button was not just pressed,
            // and sends the same code as the O key.
            inputType = (int)ETouchEnum.TouchDoubleSwipeRight;
            InputInfo inputInfo = new InputInfo();
            inputInfo.m_inputType = inputType;
            
            inputInfo.m_touchCount = (IsTriggerRunningRight()||IsTriggerRunningLeft())?1:2;
            
            inputInfo.m_startPoints = new Vector2[inputInfo.m_touchCount];
            inputInfo.m_endPoints = new Vector2[inputInfo.m_touchCount];    
            
            for (int i = 0; i < m_registers.length; ++i)
                (m_registers[i] as ControllableActor).ApplyInput(inputInfo);
        }

        // Here m_touchCount is 1 while running and 3 otherwise, unlike the 1 or 2 of the other
        // paths, while the point arrays have m_maxInputCount entries.
        if (m_jumpButton.IsFingerJustDown()) {
            inputType = (int)ETouchEnum.TouchDoubleTap;
            InputInfo inputInfo = new InputInfo();
            inputInfo.m_inputType = inputType;
            
            if ((IsTriggerRunningRight()||IsTriggerRunningLeft()))
                inputInfo.m_touchCount = 1;
            else
                inputInfo.m_touchCount = 3;
            
            inputInfo.m_startPoints = new Vector2[m_maxInputCount];
            inputInfo.m_endPoints = new Vector2[m_maxInputCount];       
            
            for (int i = 0; i < m_registers.length; ++i) 
                (m_registers[i] as ControllableActor).ApplyInput(inputInfo);
        }
    }

    // Update is called once per frame
    public virtual void Update()
    {
        m_updateCount++;
        // The UI delay runs down once a frame, however often GetInputCount is called.
        if (m_touchInputUiDelayTimer > 0)
            m_touchInputUiDelayTimer -= Time.deltaTime;
        // Keyboard input is read once every frame in all modes.
        UpdateKeyInput();
        // With the gamepad option on, the touch state machine never runs; otherwise a paused game
        // resets touch state every frame, so no touch gesture can complete while paused.
        if (GameOptionsManager.Singleton().IsUseGamePad())
        {
            UpdateGamePad();
        }
        else
        {
            if (SceneManager.Singleton().IsGamePaused())
            {
                ClearInput();
            }

            if (IsOnIPhone())
            {
                UpdateTouchInput();
            }
        }
    }

    /// <summary>
    /// While an IMGUI control is hot it returns 0 and restarts the UI delay; on phones it then
    /// stays 0 until Update has run the delay down, and on desktop it maps the right mouse button
    /// to 2 and the left to 1, ignoring the delay.
    /// </summary>
    public virtual int GetInputCount()
    {
        if (GUIUtility.hotControl != 0)
        {
            m_touchInputUiDelayTimer = m_touchInputUiDelayTime;
            return 0;
        }
        else
        {
            if (IsOnIPhone())
            {
                return m_touchInputUiDelayTimer > 0 ? 0 : Input.touchCount;
            }
            else
                return (Input.GetMouseButton(1) ? 2 : (Input.GetMouseButton(0) ? 1 : 0));
        }
    }
}
