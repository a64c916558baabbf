/*
 * Keeps one persistent instance across scene loads and, on wake, copies its four autorotation
 * flags into the screen settings. Each frame it turns the screen to the device's current
 * orientation when that orientation's flag is set.
 */
using UnityEngine;

[System.Serializable]
public class IosScreenSetting : MonoBehaviour{

		public bool m_autorotateToPortrait;
		public bool m_autorotateToPortraitUpsideDown;
		public bool m_autorotateToLandscapeLeft;
		public bool m_autorotateToLandscapeRight;	
		[System.NonSerialized]
		private static IosScreenSetting m_instance;
		public IosScreenSetting(){
				// All four orientations are allowed unless changed on the component.
				m_autorotateToPortrait = true;
				m_autorotateToPortraitUpsideDown = true;
				m_autorotateToLandscapeLeft = true;
				m_autorotateToLandscapeRight = true;		
		}
		
		static IosScreenSetting(){
				
		}
		
		
		public virtual void  Awake (){
				if (m_instance == null) {
						m_instance = this;
						DontDestroyOnLoad (gameObject);
				} else {
						// A later copy destroys its own object and returns before touching screen
						// settings, so the first instance's flags stay in force.
						Destroy (gameObject);
						return;
				}
				
				Screen.autorotateToPortrait = m_autorotateToPortrait;
				Screen.autorotateToPortraitUpsideDown = m_autorotateToPortraitUpsideDown;
				Screen.autorotateToLandscapeLeft = m_autorotateToLandscapeLeft;
				Screen.autorotateToLandscapeRight = m_autorotateToLandscapeRight;
		}
		
		public virtual void  Update (){
				// Face-up, face-down or unknown device orientations match no branch, which leaves
				// the screen orientation unchanged.
				if (m_autorotateToPortrait == true && Input.deviceOrientation == DeviceOrientation.Portrait)
					Screen.orientation = ScreenOrientation.Portrait;
				else if (m_autorotateToPortraitUpsideDown == true && Input.deviceOrientation == DeviceOrientation.PortraitUpsideDown)
					Screen.orientation = ScreenOrientation.PortraitUpsideDown;
				else if (m_autorotateToLandscapeLeft == true && Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
					Screen.orientation = ScreenOrientation.LandscapeLeft;
				else if (m_autorotateToLandscapeRight == true && Input.deviceOrientation == DeviceOrientation.LandscapeRight)
					Screen.orientation = ScreenOrientation.LandscapeRight;	
		}
}
