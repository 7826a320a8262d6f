/*
 * Controls one pooled zombie. It reads its stats by ID on Awake, walks straight at the player each
 * physics step, and attacks on a timer while the player is inside its trigger. Damage tints its
 * mesh red, which then fades back to white. At zero hp it plays the death animation, awards points
 * or reports a tutorial kill depending on the scene, and deactivates itself two seconds later.
 * OnDisable restores hp and flags so the pooled object can be reused.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour {

	private PlayerController m_playerController;
	private Vector3 m_startPoint;
	private Vector3 m_endPoint;
	private float m_moveTimer;
	private bool isDead;

	private float m_deadTime = 2.0f;
	[SerializeField]
	private int m_id;
	[SerializeField]
	private int m_EnemyCurrentHp;
	private int m_EnemyStartHp;
	private int m_Damage;
	private int m_pointValue;
	private float m_MoveSpeed;
	private float m_AttackRate;
	private float m_attackTimer;

	private float m_DamagedTime;
	private bool m_InRanged;
	private bool m_isDamaged;
	private Rigidbody m_Rbody;
	private Animator m_anim;
	private Collider m_col;
	private MeshRenderer m_EnemyMesh;
	private Color m_DamagedColor = Color.red;

	[SerializeField]
	private GameObject m_ArrowTarget;

	public int EnemyCurrentHp
	{
		get { return m_EnemyCurrentHp; }
	}

	void Awake()
	{
		m_Rbody = GetComponent<Rigidbody>();
		m_anim = GetComponent<Animator>();
		m_col = GetComponent<Collider>();
		m_playerController = Singleton<GameManagerScript>.Instance.m_PlayerContorller;
		// Expects a child named "Arrow_target"; ArrowActive and ArrowDisActive toggle this marker.
		m_ArrowTarget = this.gameObject.transform.FindChild("Arrow_target").gameObject;
		m_EnemyMesh = GetComponentInChildren<MeshRenderer>();
		SetTableData();
	}

	// Update is called once per frame
	void Update() {
		m_attackTimer += Time.deltaTime;
		EnemyAttack();
		DamagedEff();
	}

	void FixedUpdate() {
		EnemyMove();
	}

	void OnDisable()
	{
		// Drops any pending DisActive call before the object goes back to the pool.
		if(IsInvoking("DisActive"))
		{
			CancelInvoke("DisActive");
		}

		m_ArrowTarget.SetActive(false);
		// Restores the root motion and collider that Death turned off.
		m_anim.applyRootMotion = true;
		m_col.enabled = true;
		m_InRanged = false;
		isDead = false;
		// Hp returns to the table value, so the next activation starts at full health.
		m_EnemyCurrentHp = m_EnemyStartHp;
	}

	void EnemyHPCheck()
	{
		// isDead stops a second hit at or below zero from running Death twice.
		if(isDead == false && m_EnemyCurrentHp <= 0)
		{
			isDead = true;
			Death();
		}
	}

	void Death()
	{
		if (m_InRanged)
		{
			m_InRanged = false;
		}

		Singleton<SoundManagerScript>.Instance.StartAudioPlay(Singleton<SoundManagerScript>.Instance.ZombieDie());

		// Points are awarded only in Play; in Tutorial the kill counts toward clearing the
		// tutorial.
		switch(Application.loadedLevelName)
		{
		   case "Play":
				Singleton<PointManagerScript>.Instance.GetPoint(m_pointValue);
					break;
			case "Tutorial":
				EnemyInitManagerScript.m_Current.TutorialEnemyDeath();
					break;
			default:
					break;
		}

		ArrowDisActive();
		m_anim.applyRootMotion = false;
		m_anim.SetTrigger("Die");
		m_col.enabled = false;
		// With the collider off, the body gets no further trigger hits while the death animation
		// plays for m_deadTime seconds.
		Invoke("DisActive", m_deadTime);
	}

	public void ArrowDisActive()
	{
		Debug.Log("Arrow disActive");
	
		if(m_ArrowTarget.activeInHierarchy)
		{
			m_ArrowTarget.SetActive(false);
		}
	}

	public void ArrowActive()
	{
		Debug.Log("Arrow Active");

		if(!m_ArrowTarget.activeInHierarchy)
		{
			m_ArrowTarget.SetActive(true);
		}
	}

	void DisActive()
	{
		gameObject.SetActive(false);
	} 

	void EnemyMove()
	{

		if (m_EnemyCurrentHp <= 0 || m_playerController.CurrentHp <= 0 || m_InRanged == true || m_playerController.IsLive == false || UIWaveTimerScript.m_Current.WaveTime <= 0f || m_attackTimer < 0.5f) //공격후 0.5초 대기
		{
			return;
		}

		m_startPoint = this.transform.position;
		m_endPoint = m_playerController.transform.position;
		// The timer restarts every step, so the Lerp factor is just this step's share of the
		// remaining distance.
		m_moveTimer = 0f; 
		this.transform.LookAt(m_endPoint); 
		float distanceOnTwoPoint = Vector3.Distance(m_endPoint, m_startPoint);
		// Example: speed 2, a 0.02 s step and a distance of 10 give 0.004, so the enemy moves 0.04
		// units, speed times step, toward the player.
		m_moveTimer += Time.deltaTime * m_MoveSpeed / distanceOnTwoPoint;
		m_Rbody.position = Vector3.Lerp(m_startPoint, m_endPoint, m_moveTimer);
	}

	void EnemyAttack()
	{
		// m_attackTimer also serves as the post-attack pause in EnemyMove, so each attack briefly
		// freezes movement.
		if (m_InRanged == true && m_attackTimer >= m_AttackRate && m_playerController.CurrentHp > 0)
		{
			m_attackTimer = 0f;
			m_playerController.TakeDamage(m_Damage);
		}
	}

	public void TakeDamage(int _damage)
	{
		Singleton<SoundManagerScript>.Instance.StartAudioPlay(Singleton<SoundManagerScript>.Instance.ZombieDamaged());

		m_isDamaged = true;
		m_EnemyCurrentHp -= _damage;
		EnemyHPCheck();
	}

	void DamagedEff()
	{
		if (m_isDamaged == true)
		{
			// Each hit turns the mesh red and restarts the fade.
			m_DamagedTime = 0f;
			m_EnemyMesh.material.color = m_DamagedColor;
		}
		else
		{
			if (m_EnemyMesh.material.color == Color.white)
			{
				return;
			}

			// The factor grows by 0.5 per second and is applied to the current color, so the fade
			// speeds up and reaches pure white about two seconds after the last hit.
			m_DamagedTime += Time.deltaTime * 0.5f;
			m_EnemyMesh.material.color = Color.Lerp(m_EnemyMesh.material.color, Color.white, m_DamagedTime);
		}

		if (m_isDamaged == true)
		{
			m_isDamaged = false;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		// This trigger marks attack range; the player leaving it clears m_InRanged.
		if (other.CompareTag("Player"))
		{
			m_InRanged = true;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			m_InRanged = false;
		}
	}

	void SetTableData()
	{
		// Stats come from the enemy table, looked up by the inspector-set m_id.
		EnemyInfoData _enemyInfoData = DataLoadManager.Instance.GetEnemyData(m_id);
		m_EnemyStartHp = _enemyInfoData.m_Hp;
		m_EnemyCurrentHp = m_EnemyStartHp;
		m_Damage = _enemyInfoData.m_Damage;
		m_MoveSpeed = _enemyInfoData.m_MoveSpeed;
		m_AttackRate = _enemyInfoData.m_AttackRate;
		m_pointValue = _enemyInfoData.m_PointValue;
	}
}
