/*
 * Runs the scene-level game flow as a Singleton. Init reads the loaded scene's name to pick a
 * GameState and start the lobby, play or tutorial setup, and OnLevelWasLoaded reruns Init after
 * each scene load. Every frame, Update dispatches on that state: in the lobby it spins the player
 * model, and in play or tutorial it waits for another object to set WaveEnd before starting the
 * next wave or returning to the lobby. Start, restart, game-over and scene changes fan out to the
 * enemy spawner, UI, sound and point singletons. PlayerInit creates the player only while
 * m_PlayerContorller is null.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class GameManagerScript : Singleton<GameManagerScript> {

    private bool m_WaveEnd;
    private bool m_EnemyAlive;
    /// <summary>
    /// Added to the player's rotation in degrees each lobby frame, so the model turns one degree
    /// around y per frame and its speed follows the frame rate.
    /// </summary>
    private Vector3 m_playerRotate = new Vector3 (0, -1, 0);

    public GameState m_GameState;

    public GameObject m_Player;
    public PlayerController m_PlayerContorller;

    public enum GameState {
        Lobby,
        Play,
        Tutorial,
    };

    protected GameManagerScript () { }

    /// <summary>
    /// The getter is private, so outside code can only write this flag. Another object sets it true
    /// to mark a finished wave, and WaveProcess clears it in the Play scene.
    /// </summary>
    public bool WaveEnd {
        private get {
            return m_WaveEnd;
        }
        set {
            m_WaveEnd = value;
        }
    }

    public void Init () {

        // Scene names other than these three leave m_GameState unchanged and start nothing.
        switch (Application.loadedLevelName) {
            case "Lobby":
            m_GameState = GameState.Lobby;
            PlayerInit ();
            break;

            case "Play":
            m_GameState = GameState.Play;
            GameStart ();
            break;

            case "Tutorial":
            m_GameState = GameState.Tutorial;
            TutorialStart ();
            break;
        }

    }

    /// <summary>
    /// Loads the shared data tables when this manager wakes; PointManagerScript.SetData reads its
    /// player data from the same DataLoadManager.
    /// </summary>
    void Awake () {
        DataLoadManager.Instance.Init ();
    }

    void Update () {

        GameProcess ();
    }

    void GameProcess () {

        switch (m_GameState) {
            case GameState.Lobby:
            PlayerRotate ();
            break;

            case GameState.Play:
            WaveProcess ();
            break;

            case GameState.Tutorial:
            WaveProcess ();
            break;
        }

        // The Android back key maps to Escape, so holding it quits the app from any state.
        if (Application.platform == RuntimePlatform.Android) {
            if (Input.GetKey (KeyCode.Escape)) {
                Application.Quit ();
                return;
            }
        }
    }

    /// <summary>
    /// Runs every frame in Play and Tutorial but does nothing until WaveEnd is set. In Play it
    /// starts the next level, resets the wave timer and clears the flag, so the switch happens once
    /// per wave. In Tutorial the flag stays set because the scene changes to the lobby.
    /// </summary>
    void WaveProcess () {
        if (!m_WaveEnd) {
            return;
        }

        switch (Application.loadedLevelName) {
            case "Play":
            EnemyInitManagerScript.m_Current.NextLevel ();
            UIWaveTimerScript.m_Current.SetWaveTime ();
            m_WaveEnd = false;
            break;

            case "Tutorial":
            GoToLobby ();
            break;
        }

    }

    /// <summary>
    /// Tells the player to die through SendMessage, shows the game-over UI, stops enemy spawning
    /// and lets the point manager add up and display this run's points.
    /// </summary>
    public void GameOver () {
        m_PlayerContorller.SendMessage ("Death");
        Singleton<UIManagerScript>.Instance.GameOver ();
        EnemyInitManagerScript.m_Current.StopSpawn = true;
        Singleton<PointManagerScript>.Instance.GameOver ();
    }

    /// <summary>
    /// Matches GameStart except that the spawner starts its tutorial sequence.
    /// </summary>
    public void TutorialStart () {
        PlayerInit ();
        m_PlayerContorller.SendMessage ("GameStart");
        EnemyInitManagerScript.m_Current.TutorialStart ();
        Singleton<SoundManagerScript>.Instance.GameStart ();
    }

    public void GameStart () {
        PlayerInit ();
        m_PlayerContorller.SendMessage ("GameStart");
        EnemyInitManagerScript.m_Current.GameStart ();
        Singleton<SoundManagerScript>.Instance.GameStart ();
    }

    /// <summary>
    /// Unlike GameStart, this skips PlayerInit and reuses the existing player. It also resets the
    /// UI and grants the ad reward if an ad was marked as watched.
    /// </summary>
    public void GameReStart () {
        m_PlayerContorller.SendMessage ("GameStart");
        Singleton<UIManagerScript>.Instance.GameStart ();
        EnemyInitManagerScript.m_Current.GameStart ();
        Singleton<SoundManagerScript>.Instance.GameStart ();
        Singleton<PointManagerScript>.Instance.ADReward ();
    }

    /// <summary>
    /// Grants any pending ad reward and flushes PlayerPrefs before the scene change, so the saved
    /// points carry over.
    /// </summary>
    public void GoToLobby () {
        Singleton<PointManagerScript>.Instance.ADReward ();
        PlayerPrefs.Save ();
        Application.LoadLevel ("Lobby");
    }

    public void GoToPlay () {
        PlayerPrefs.Save ();
        Application.LoadLevel ("Play");
    }

    /// <summary>
    /// Returns early once a controller exists, so a second player is not created. Init sets
    /// m_GameState before calling this, so the lobby check sees the current scene and hides the
    /// player's child Canvas there.
    /// </summary>
    void PlayerInit () {
        if (m_PlayerContorller != null) {
            return;
        }

        m_Player = Instantiate (Resources.Load ("Prefabs/Player/player")) as GameObject;
        m_PlayerContorller = m_Player.GetComponent<PlayerController> ();

        if (Singleton<GameManagerScript>.Instance.m_GameState == GameState.Lobby) {
            m_Player.transform.FindChild ("Canvas").gameObject.SetActive (false);
        }
    }

    void PlayerRotate () {
        if (m_Player == null) {
            return;
        }

        m_Player.transform.Rotate (m_playerRotate);
    }
    public void OnLevelWasLoaded () {
        Init ();
    }

    public void TutorialButtonClick () {
        Application.LoadLevel ("Tutorial");
    }

    /// <summary>
    /// Forwards to the controller that PlayerInit stored.
    /// </summary>
    public void PlayerHpRecovery () {
        m_PlayerContorller.HpRecovery ();
    }
}
