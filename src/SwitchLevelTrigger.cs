/*
 * Switches scenes when a collider with m_effectiveTag enters. After m_timeDelay seconds it can
 * show the loading page and save, then loads a level asynchronously. The static SwitchLevel does
 * the same steps at once, with no delay or trigger.
 */
using UnityEngine;
using System.Collections;

[System.Serializable()]
public class SwitchLevelTrigger : MonoBehaviour
{
	public float m_timeDelay;
	
	public string m_nextLevelName = string.Empty;
	
	public string m_effectiveTag = string.Empty;
	
	public bool m_useLoadingStreen = true;
	
	public bool m_autoSave = true;
	
	public bool m_gameEnd = false;
	
	public string m_UILevel = string.Empty;
	
	private GameObject m_targetBoss;
	
	public virtual void Start()
	{
		m_targetBoss = GameObject.Find("Boss_Level_6");
	}
	
	public virtual IEnumerator OnTriggerEnter(Collider other)
	{
		// Unity runs an OnTriggerEnter that returns IEnumerator as a coroutine, so the delay does
		// not block the frame.
		if (other.tag == m_effectiveTag)
		{
			yield return new WaitForSeconds(m_timeDelay);
			if (m_useLoadingStreen)
			{
				UiManager.Singleton().DisableAllPage();
				UiManager.Singleton().SwitchPage(null, LoadingPage.Singleton());
			}
			if (m_autoSave)
			{
				// This save records m_nextLevelName as the level to resume, though the scene
				// loaded afterwards is m_UILevel.
				if (!m_gameEnd)
				{
					SceneManager.Singleton().Save(m_nextLevelName);
				}
				else
				{
					Debug.Log("2111");
					// At game end without the object found in Start, difficulty goes up by one.
					// The save always records "Level_1_1", and m_nextLevelName is loaded before
					// the coroutine exits.
					if(m_targetBoss != null)
					{
						if (TheFinalWar_2.Singleton().firstTimeForGame())
						{
							GameManager.Singleton().SetDifficulty(GameManager.Singleton().GetDifficulty());
							TheFinalWar_2.Singleton().firstTimeFalse();
						}
					}
					else
						GameManager.Singleton().SetDifficulty(GameManager.Singleton().GetDifficulty()+1);	
					SceneManager.Singleton().Save("Level_1_1");
					Application.LoadLevelAsync(m_nextLevelName);
					yield break;
				}
			}
			
			// Reached when auto save is off or the game is not ending; this loads m_UILevel, not
			// m_nextLevelName.
			Application.LoadLevelAsync(m_UILevel);
			Debug.Log("1111");
		}
		
	}
	
	public static void SwitchLevel(string nextlevel, string currentLevel, bool useLoadingStreen, int loadingStreenMarkIndex = 0, bool autoSave = false)
	{
		if (useLoadingStreen) {
			UiManager.Singleton().DisableAllPage();
			UiManager.Singleton().SwitchPage(null, LoadingPage.Singleton());
		}
		// SceneManager.Singleton() is tested through UnityEngine.Object's bool conversion, so
		// saving is skipped when no scene manager exists.
		if (autoSave && SceneManager.Singleton()) {
			SceneManager.Singleton().Save(currentLevel);
		}
		Application.LoadLevelAsync(nextlevel);
	}
	
	public virtual void Main()
	{
	}
	
}
