/*
 * Lazily created singleton that holds game data for up to four players and saves it, along with a
 * first-run flag, through PreviewLabs.PlayerPrefs. Callers set the player count and actor names
 * first, and Load and Save then walk only the first m_playerCount slots. Player 0 is always the
 * main player. Difficulty is cached in m_gameDifficulty, where -1 means it has not yet been read
 * from the main player's data.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class GameManager 
{
    private int m_maxPlayerCount;
	private int m_playerCount;
	private GameData[] m_gameData;
	private String[] m_actorName;
	private int[] m_actorController;
	private int m_gameDifficulty;
	private bool m_difficultySet;
    private bool m_isFirstTimeRunGame;
    private float m_oriTimeScale;
	
	[NonSerialized]  private static GameManager m_instance = null;
	
	private GameManager ()
	{
		m_maxPlayerCount = 4;
		// -1 marks difficulty as unread; GetDifficulty fills it in from the main player's data.
		m_gameDifficulty = -1;
		m_isFirstTimeRunGame=true;

        m_gameData = new GameData[m_maxPlayerCount];
        m_actorName = new String[m_maxPlayerCount];
        m_actorController = new int[m_maxPlayerCount];
		// Captured once, on the first Singleton() call, for GetOriTimeScale to return later.
		m_oriTimeScale = Time.timeScale;

        // Every slot gets a GameData and an empty name up front, so lookups for ids 0 to 3 never
        // find null.
        for(int i=0; i < m_maxPlayerCount; i++)
        {
            m_gameData[i] = new GameData();
            m_actorName[i] = string.Empty;
            m_actorController[i]=(int)GameDefines.JOYSTICK_ID.JOYSTICK_PLAYER;
        }
    }
	
	public static GameManager Singleton()
	{
		if(m_instance==null)
			m_instance = new GameManager ();
		return m_instance;
	}
	
	public void Reset()
    {
        m_isFirstTimeRunGame = true;
        // Clears the in-memory flag, the ControllableActor static flag and the stored flag, then
        // flushes at once.
        ControllableActor.m_firsteTimeForGame = true;
        PreviewLabs.PlayerPrefs.SetBool("m_isFirstTimeRunGame", true);
        PreviewLabs.PlayerPrefs.Flush();
    }
	
	public void Update()
	{
    }
	

    public float GetOriTimeScale(){   return m_oriTimeScale;   }

    public void CheckFirstRunGame()
    {
        // Only a stored false counts as a returning player; a missing key or a stored true both
        // leave the flag true.
        if (PreviewLabs.PlayerPrefs.HasKey("m_isFirstTimeRunGame") && PreviewLabs.PlayerPrefs.GetBool("m_isFirstTimeRunGame") == false)
            m_isFirstTimeRunGame = false;
        else m_isFirstTimeRunGame = true;
    }
	
	public bool Load()
	{
        // A player count above four throws on these fixed-size arrays.
        for (int i = 0; i < m_playerCount; i++)
        {
            m_gameData[i].SetActor(m_actorName[i]);
            m_gameData[i].Load();
        }
        // A difficulty set through SetDifficulty stands; one GetDifficulty only cached gives way to
        // the loaded one.
        if (!m_difficultySet)
            m_gameDifficulty = -1;
        return true;
	}
	
	public bool Save()
	{
        // Records the main player's actor name as last played before the per-player saves run.
        PreviewLabs.PlayerPrefs.SetString("m_lastPlayedActor", GetGameData(GetMainActorId()).m_actorName);
        for (int i = 0; i < m_playerCount; i++)
            m_gameData[i].Save();

        // The first Save during a first run stores false, so later CheckFirstRunGame calls see a
        // returning player.
        if (IsFirstTimeRunGame() == true)
        {
            PreviewLabs.PlayerPrefs.SetBool("m_isFirstTimeRunGame", false);
            PreviewLabs.PlayerPrefs.Flush();
        }
		return true;
	}

    public GameData GetGameData(int playerId)
    {
        return m_gameData[playerId];
    }
	
	public void NewGame()
	{
	}
	
	public void ContinueGame()
	{
		
	}
	
	public int GetPlayerCount()
	{
		return m_playerCount;
	}
	
	public void SetPlayerCount(int count)
	{
		m_playerCount = count;
	}
	
	public void SetActor(string actorName, int playerId)
	{	
        m_actorName[playerId] = actorName;
	}
	
	public void SetActor(string actorName, int playerId, int controllerId)
	{
        m_actorName[playerId] = actorName;
        m_actorController[playerId] = controllerId;
	}

    public string GetActorNameByPlayerId(int playerId)
    {
        return m_actorName[playerId];
    }

    public int GetMainActorId()
    {
        return 0;
    }
	
    public EGameDifficulty GetDifficulty()
    {
        if (m_gameDifficulty == -1)
            m_gameDifficulty = m_gameData[GetMainActorId()].m_difficulty;


        // Only the top is clamped: if Count were 3, a stored 5 would become 2, while a negative
        // stored value passes through unchanged.
        m_gameDifficulty = Mathf.Min(m_gameDifficulty, (int)EGameDifficulty.Count - 1);

        return (EGameDifficulty)m_gameDifficulty;
    }

    public void SetDifficulty(EGameDifficulty difficulty)
    {
        // Clamps the same way and writes through to the main player's data so the next Save stores
        // it; m_difficultySet stops Load from discarding it.
        m_gameDifficulty = Mathf.Min((int)difficulty, (int)EGameDifficulty.Count - 1);
        m_difficultySet = true;
        m_gameData[GetMainActorId()].m_difficulty = m_gameDifficulty;
    }

    public bool IsFirstTimeRunGame()
    {
        // Once the flag is false, PlayerPrefs is not read again; while it is true, every call
        // re-checks it.
        if (m_isFirstTimeRunGame)
            CheckFirstRunGame();

        return m_isFirstTimeRunGame;
    }
}
