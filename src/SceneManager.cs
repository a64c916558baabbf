/*
 * Per-scene manager reached through a static singleton. On Awake it spawns one ControllableActor
 * per player from named prefabs, loads their saved data and sets the time scale; Start then points
 * the main camera's CameraScrolling at the main actor. It keeps a list of registered enemies and
 * rebuilds an active-enemy list from it each frame. It also moves save data between the spawned
 * actors and GameManager's per-player GameData. Pausing sets Time.timeScale to 0.
 */
using UnityEngine;

using UnityScript.Lang;

[System.Serializable()]
public class ActorPrefab
{
	public GameObject prefab;
	public string name;
	public GameObject spawnPoint;
}

[System.Serializable()]
public class SceneManager : MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake and cleared in OnDestroy. A second instance only logs and leaves the
	/// first one in place.
	/// </summary>
	[System.NonSerialized()]
	private static SceneManager m_instance;
	
	public Camera m_mainCamera = null;
	
	public EAxis m_fixedAxis = EAxis.AxisZ;
	
	public ActorPrefab[] m_actorPrefabs = null;
	
	private ControllableActor[] m_actors = null;
	
	private UnityScript.Lang.Array m_enemyArray = null;
	
	private UnityScript.Lang.Array m_activeEnemyArray = null;
	
	private bool m_pause = false;
	
	/// <summary>
	/// Shared loop counter used by Save, Load and LoadGameData.
	/// </summary>
	private int i;
	
	public virtual void Awake()
	{
		if (m_instance == null) {
			m_instance = this;
		}
		else {
			Debug.LogError("SceneManager is a singleton, should not be created more than once.");
		}
		m_enemyArray = new UnityScript.Lang.Array();
		m_activeEnemyArray = new UnityScript.Lang.Array();
		this.m_pause = false;
		// Load runs before StopGame(false), so once Awake ends the actors exist and time runs at
		// GameManager's original scale.
		this.Load();
		this.StopGame(false);
	}
	
	public virtual void Start()
	{
		CameraScrolling cameraScrolling = GetMainCamera().GetComponent(typeof(CameraScrolling)) as CameraScrolling;
		// Start runs after every Awake, so m_actors is already filled by Load; the main actor id
		// must be a valid index into it.
		cameraScrolling.SetTarget(m_actors[GameManager.Singleton().GetMainActorId()].gameObject.transform, true);
	}
	
	public virtual ActorPrefab GetActorPrefabByName(string name)
	{
		// Linear search: the first prefab whose name matches wins, and null is returned when none
		// matches.
		foreach (ActorPrefab actorPrefab in m_actorPrefabs)
		{
			if (actorPrefab.name == name) {
				return actorPrefab;
			}
			
		}
		return null;
		
	}
	
	public virtual bool IsPlatform_Phone()
	{
		bool flag = IsPlatform_IPhone();
		
		if (flag == false) {
			flag = IsPlatform_Android();
		}
		
		return flag;
	}
	
	public virtual bool IsPlatform_IPhone()
	{
		return Application.platform == RuntimePlatform.IPhonePlayer;
	}
	
	public virtual bool IsPlatform_Android()
	{
		return Application.platform == RuntimePlatform.Android;
	}
	
	public virtual float GetScreenWidth()
	{
		float screenWidth = 0;
		
		// Every case reads Screen.width, so the result is the same on all platforms;
		// GetScreenHeight works the same way.
		switch (Application.platform)
		{
			case RuntimePlatform.IPhonePlayer:
				screenWidth = Screen.width;
				break;
			case RuntimePlatform.Android:
				screenWidth = Screen.width;
				break;
			default:
				screenWidth = Screen.width;
				break;
		}
		
		return screenWidth;
	}
	
	public virtual float GetScreenHeight()
	{
		float screenHeight = 0;
		
		switch (Application.platform)
		{
			case RuntimePlatform.IPhonePlayer:
				screenHeight = Screen.height;
				break;
			case RuntimePlatform.Android:
				screenHeight = Screen.height;
				break;
			default:
				screenHeight = Screen.height;
				break;
		}
		
		return screenHeight;
	}
	
	public virtual void OnDestroy()
	{
		m_instance = null;
	}
	
	public static SceneManager Singleton()
	{
		return m_instance;
	}
	
	public virtual void SetFixedAxis(EAxis axis)
	{
		m_fixedAxis = axis;
	}
	
	public virtual EAxis GetFixedAxis()
	{
		return m_fixedAxis;
	}
	
	public virtual Camera GetMainCamera()
	{
		Assert.Singleton().AssertNullObject(m_mainCamera);
		return m_mainCamera;
	}
	
	public virtual void SetMainCamera(Camera camera)
	{
		Assert.Singleton().AssertNullObject(camera);
		m_mainCamera = camera;
	}
	
	public virtual ControllableActor GetMainActor()
	{
		Assert.Singleton().AssertNullObject(m_actors[GameManager.Singleton().GetMainActorId()]);
		return m_actors[GameManager.Singleton().GetMainActorId()];
	}
	
	public virtual UnityScript.Lang.Array GetEnemy()
	{
		return m_enemyArray;
	}
	
	public virtual UnityScript.Lang.Array GetActiveEnemy()
	{
		return m_activeEnemyArray;
	}
	
	public virtual void RegisterEnemy(GameObject enemy)
	{
		Assert.Singleton().AssertNullObject(enemy);
		m_enemyArray.Push(enemy);
	}
	
	/// <summary>
	/// Removes only the first matching entry from each list; an enemy missing from a list is passed
	/// over without error.
	/// </summary>
	public virtual void UnregisterEnemy(GameObject enemy)
	{
		if (enemy == null) {
			return;
		}
		int i = 0;
		for(i = 0; i < m_enemyArray.length; i+= 1)
		{
			if (m_enemyArray[i] == enemy) {
				m_enemyArray.RemoveAt(i);
				break;
			}
			
		}
		i = 0;
		for(i = 0; i < m_activeEnemyArray.length; i+= 1)
		{
			if (m_activeEnemyArray[i] == enemy) {
				m_activeEnemyArray.RemoveAt(i);
				break;
			}
			
		}
	}
	
	public virtual void StopGame(bool pause)
	{
		this.m_pause = pause;
		// Resuming restores GameManager's original time scale rather than a fixed 1.
		Time.timeScale = this.m_pause ? 0 : GameManager.Singleton().GetOriTimeScale();
	}
	
	public virtual bool IsGamePaused()
	{
		bool flag = m_pause;
		
		// Once the main actor is dead, the game no longer counts as paused even if m_pause is set.
		if (flag == true) {
			flag = !IsGameOver();
		}
		
		return flag;
	}
	
	public virtual bool IsGameOver()
	{
		return GetMainActor().IsDead();
	}
	
	public virtual void RestartGame()
	{
	}
	
	/// <summary>
	/// Rebuilds the active list every frame from the enemies whose component is enabled. Entries
	/// are the registered GameObjects; their Actor component is read.
	/// </summary>
	public virtual void Update()
	{
		m_activeEnemyArray.Clear();
		for (int iterator = 0; iterator < m_enemyArray.length; iterator++)
		{
            GameObject _enemy = m_enemyArray[iterator] as GameObject;

            if ((_enemy.GetComponent(typeof(Actor)) as Actor).enabled)
                m_activeEnemyArray.Push(_enemy);
		}
	}
	
	public virtual void Save(string nextLevel)
	{
		GameManager gameManager = GameManager.Singleton();
		GameData mainGameData = gameManager.GetGameData(gameManager.GetMainActorId());
		// The next level goes into the main actor's GameData first; each actor then writes its own
		// GameData, and GameManager.Save persists all of them.
		mainGameData.m_level = nextLevel;
		
		for (i = 0; i < gameManager.GetPlayerCount(); i++)
		{
			m_actors[i].Save(gameManager.GetGameData(i));
		}
		
		GameManager.Singleton().Save();
	}
	
	public virtual void Load()
	{
		GameManager gameManager = GameManager.Singleton();
		// On a first run nothing is read from storage before the actors are spawned.
		if (!gameManager.IsFirstTimeRunGame()) {
			gameManager.Load();
		}
		ActorPrefab actorPrefab = null;
		object gameObject = null;
		m_actors = new ControllableActor[gameManager.GetPlayerCount()];
		for (i = 0; i < gameManager.GetPlayerCount(); i++)
		{
			actorPrefab = GetActorPrefabByName(gameManager.GetActorNameByPlayerId(i));
			gameObject = Object.Instantiate(actorPrefab.prefab, actorPrefab.spawnPoint.transform.position, Quaternion.identity);
			m_actors[i] = (gameObject as GameObject).GetComponent(typeof(ControllableActor)) as ControllableActor;
			m_actors[i].SetSpawnPoint(actorPrefab.spawnPoint);
		}
		// With zero players, one "Kato" player is set up, GameManager data is loaded and first-run
		// state checked, and the actors are spawned again for the new count.
		if ((gameManager.GetPlayerCount()) == 0) {
			GameManager.Singleton().SetPlayerCount(1);
			GameManager.Singleton().SetActor("Kato", 0);
			GameManager.Singleton().Load();
			GameManager.Singleton().CheckFirstRunGame();
			m_actors = new ControllableActor[gameManager.GetPlayerCount()];
			for (i = 0; i < gameManager.GetPlayerCount(); i++)
			{
				actorPrefab = GetActorPrefabByName(gameManager.GetActorNameByPlayerId(i));
				gameObject = Object.Instantiate(actorPrefab.prefab, actorPrefab.spawnPoint.transform.position, Quaternion.identity);
				m_actors[i] = (gameObject as GameObject).GetComponent(typeof(ControllableActor)) as ControllableActor;
				m_actors[i].SetSpawnPoint(actorPrefab.spawnPoint);
			}
		}
		LoadGameData();
	}
	
	private void LoadGameData()
	{
		GameManager gameManager = GameManager.Singleton();
		// Actor state is applied only when saved data exists, that is, not on a first run.
		if (!gameManager.IsFirstTimeRunGame()) {
			for (i = 0; i < gameManager.GetPlayerCount(); i++)
			{
				m_actors[i].Load(gameManager.GetGameData(i));
			}
		}
	}
	
	public virtual void LoadDataToActor()
	{
		// Reloads GameManager data into the actors that are already spawned, without spawning new
		// ones.
		GameManager gameManager = GameManager.Singleton();
		if (gameManager.IsFirstTimeRunGame()) {
			return;
		}
		gameManager.Load();
		LoadGameData();
	}
	
	/// <summary>
	/// Pauses only when pause is true and the game is not already paused and not over. So this
	/// never resumes.
	/// </summary>
	public virtual void OnApplicationPause(bool pause)
	{
		if (!IsGamePaused() && pause && !IsGameOver()) {
			StopGame(pause);
		}
	}
	
	public virtual void Main()
	{
	}
	
}
