/*
 * Drives enemy spawning for the play and tutorial scenes using pooled zombies. A multicast
 * delegate holds the spawn methods for the current wave. Each new wave level up to 4 adds one more
 * zombie type, so every spawn tick calls all unlocked types; levels past 4 only shorten the delay
 * between ticks. Update advances a timer and, in the Play scene only, sets up any wave change and
 * fires the delegate once the delay has passed. GameStart or TutorialStart must run first, since
 * they find spawn points, clear the delegate and fill the pools.
 */
using UnityEngine;

public class EnemyInitManagerScript : MonoBehaviour {

	/// <summary>
	/// Static handle set in Awake so enemies and other scripts can reach the active manager; the
	/// last instance to wake wins.
	/// </summary>
	public static EnemyInitManagerScript m_Current;

	private delegate void enemyWave();

	[SerializeField]
	private Transform[] m_SpawnPos;
	private GameObject m_Enemy;
	/// <summary>
	/// Group size used by the swarm spawners and for sizing m_Enemys.
	/// </summary>
	private int m_EnemyNum = 5;
	private GameObject[] m_Enemys;
	private int m_RandNum;

	private float m_SpawnTimer;
	/// <summary>
	/// Seconds between spawn ticks; GameStart sets 0.33, and each wave above 4 subtracts 0.03.
	/// </summary>
	private float m_Spawndeley;

	private bool m_StopSpawn = false;
	private int m_WaveLevel; // 시간에 따라 증가
	[SerializeField]
	private int m_CurrnetWaveLevel;
	private float m_WaveTimer;
	private enemyWave m_wave;
	[SerializeField]
	private UIWaveTextScript m_WaveTextScript;

	private int m_TutorialEnemyCount;

	public bool StopSpawn {
		get { return m_StopSpawn; }
		set { m_StopSpawn = value; }
	}

	public int WaveLevel {
		get { return m_WaveLevel; }
		set { m_WaveLevel = value; }
	}

	void Awake () {
		m_Current = this;
		m_Enemys = new GameObject[m_EnemyNum];
	}

	// Update is called once per frame
	void Update () {

		EnemyInitProcess();
	}

	void EnemyInitProcess()
	{
		// Tutorial spawns bypass this loop and come from TutorialEnemySpawn instead.
		if (Application.loadedLevelName == "Play")
		{
			m_SpawnTimer += Time.deltaTime;
			WaveCheck();
			EnemySpawn();
		}
	}

	public void TutorialStart()
	{
		SetInitPos();
		m_StopSpawn = false;
		m_SpawnTimer = 0;

		WaveClear();
		TutorialInitEnemy();
	}

	public void GameStart()
	{
		SetInitPos();
		m_WaveLevel = 1;
		// Zero differs from m_WaveLevel 1, so the first Play frame runs WaveCheck and adds
		// Zombie01.
		m_CurrnetWaveLevel = 0;
		m_StopSpawn = false;
		m_SpawnTimer = 0;
		m_Spawndeley = 0.33f;

		WaveClear();
		InitEnemy();
	}

	void SetInitPos()
	{
		// Positions assigned in the inspector are kept; the tag search only fills an empty array.
		if(m_SpawnPos.Length != 0)
			return;

		GameObject[] pos = GameObject.FindGameObjectsWithTag("SpawnPos");
		m_SpawnPos = new Transform[pos.Length];

		for(int i = 0; i < pos.Length; i++)
		{
			m_SpawnPos[i] = pos[i].transform;
		}
	}

	void TutorialInitEnemy()
	{
		TutorialZombie01InitPool.m_Current.InitPool();
	}

	void InitEnemy()
	{
		Zombie01InitPoolScript.m_Current.InitPool();
		Zombie02InitPoolScript.m_Current.InitPool();
		Zombie03InitPoolScript.m_Current.InitPool();
		Zombie04InitPoolScript.m_Current.InitPool();
	}

	public void NextLevel()
	{
		// Only raises the level; the next Update's WaveCheck does the wave setup.
		m_WaveLevel++;
		m_StopSpawn = false;
		m_SpawnTimer = 0;
	}

	public bool EnemyLiveCheck()
	{
		// True while any of the four play pools still reports an active object; the tutorial pool
		// is not checked.
		if (Zombie01InitPoolScript.m_Current.ActiveObjectPool() || Zombie02InitPoolScript.m_Current.ActiveObjectPool() || Zombie03InitPoolScript.m_Current.ActiveObjectPool() || Zombie04InitPoolScript.m_Current.ActiveObjectPool())
		{
			return true;
		}

		return false;
	}

	void LevelInput()
	{
		m_CurrnetWaveLevel = m_WaveLevel;
		m_WaveTextScript.WaveShow = true;
		SpawnDeleyCheck();
	}

	void SpawnDeleyCheck()
	{
		if(m_CurrnetWaveLevel > 4)
		{
			// Example: starting from 0.33, the delay becomes 0.30 at wave 5 and 0.27 at wave 6.
			m_Spawndeley -= 0.03f;
		}
	}

	void WaveCheck()
	{
		if(m_CurrnetWaveLevel == m_WaveLevel)
		{
			return;
		}

		LevelInput();
		// Adds to the delegate rather than replacing it, so at wave 3 each tick spawns one each of
		// Zombie01, 02 and 03.
		switch(m_CurrnetWaveLevel)
		{
			case 1:
				m_wave += SpawnZombie01;
					break;
			case 2:
				m_wave += SpawnZombie02;
					break;
			case 3:
				m_wave += SpawnZombie03;
					break;
			case 4:
				m_wave += SpawnZombie04;
					break;
			default:
					break;
		}

		// The player is healed once per wave change.
		Singleton<GameManagerScript>.Instance.PlayerHpRecovery();
	}

	void WaveClear()
	{
		m_wave = null;
	}

	void EnemySpawn()
	{
		// The timer keeps growing while spawning is stopped, so the first tick after resuming
		// fires at once unless the timer is reset, as NextLevel does.
		if (m_SpawnTimer < m_Spawndeley || m_StopSpawn == true)
			return;

		m_wave();
		m_SpawnTimer = 0;
	}

	public void TutorialEnemySpawn(int enemyCount_)
	{
		m_TutorialEnemyCount = enemyCount_;

		// Adds the tutorial spawner only once, so repeated calls do not multiply the spawns.
		if (m_wave == null)
		{
			m_wave += SpawnTutorialZombie01;
		}

		// All tutorial enemies spawn at once in this call, not on the timer.
		for(int i = 0; i < m_TutorialEnemyCount; i++)
		{
			m_wave();
		}
	}

	public void TutorialEnemyDeath()
	{
		m_TutorialEnemyCount--;

		// Fires when the count reaches exactly zero, after one death per spawned enemy.
		if (m_TutorialEnemyCount == 0)
		{
			TutorialManager.m_Current.EnemyClear = true;
		}
	}

	void SetEnemyPosition(ref GameObject _target)
	{
		if(_target != null)
		{
			// Each enemy picks one random spawn point and takes both its position and its
			// rotation.
			m_RandNum = Random.Range(0, m_SpawnPos.Length);
			_target.transform.position = m_SpawnPos[m_RandNum].position;
			_target.transform.rotation = m_SpawnPos[m_RandNum].rotation;
			// Activation comes last so the object appears already placed; a null from the pool
			// places nothing.
			_target.SetActive(true);
		}
	}

	void SetEnemyPositions(ref GameObject[] _targets)
	{
		if (_targets != null)
		{
			for(int i = 0; i < _targets.Length; i++)
			{
				// Each swarm member draws its own point, so several may land on the same one.
				m_RandNum = Random.Range(0, m_SpawnPos.Length);
				_targets[i].transform.position = m_SpawnPos[m_RandNum].position;
				_targets[i].transform.rotation = m_SpawnPos[m_RandNum].rotation;
				_targets[i].SetActive(true);
			}
		}
	}

	void SpawnTutorialZombie01()
	{
		m_Enemy = TutorialZombie01InitPool.m_Current.GetObject();
		SetEnemyPosition(ref m_Enemy);
	}

	void SpawnZombie01()
	{
		m_Enemy = Zombie01InitPoolScript.m_Current.GetObject();
		SetEnemyPosition(ref m_Enemy);
	}

	void SpawnZombie02()
	{
		m_Enemy = Zombie02InitPoolScript.m_Current.GetObject();
		SetEnemyPosition(ref m_Enemy);
	}

	void SpawnZombie03()
	{
		m_Enemy = Zombie03InitPoolScript.m_Current.GetObject();
		SetEnemyPosition(ref m_Enemy);
	}

	void SpawnZombie04()
	{
		m_Enemy = Zombie04InitPoolScript.m_Current.GetObject();
		SetEnemyPosition(ref m_Enemy);
	}

	void SpawnZombieSwarm01()
	{
		// Overwrites the shared m_Enemys buffer, which every swarm call reuses.
		for(int i = 0; i < m_EnemyNum; i++)
		{
			m_Enemys[i] = Zombie01InitPoolScript.m_Current.GetObject();
		}
		
		SetEnemyPositions(ref m_Enemys);
	}

	void SpawnZombieSwarm02()
	{
		for (int i = 0; i < m_EnemyNum; i++)
		{
			m_Enemys[i] = Zombie02InitPoolScript.m_Current.GetObject();
		}

		SetEnemyPositions(ref m_Enemys);
	}

	void SpawnZombieSwarm03()
	{
		for (int i = 0; i < m_EnemyNum; i++)
		{
			m_Enemys[i] = Zombie03InitPoolScript.m_Current.GetObject();
		}

		SetEnemyPositions(ref m_Enemys);
	}

	void SpawnZombieSwarm04()
	{
		for (int i = 0; i < m_EnemyNum; i++)
		{
			m_Enemys[i] = Zombie04InitPoolScript.m_Current.GetObject();
		}

		SetEnemyPositions(ref m_Enemys);
	}
}
