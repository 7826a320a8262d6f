/*
 * Drives the player during play. Each frame it advances the fire timer and shoots pooled bullets
 * and muzzle effects at the chosen enemy. It then turns the first touch into a skill use, a target
 * choice, a skill selection or a move, and fades the damage overlay. Stats are the base values
 * from PointManagerScript plus per-level upgrade steps. In the Lobby it only refreshes
 * those stats. TakeDamage and HpRecovery both end in PlayerHpCheck, which updates the HP slider
 * and asks the game manager for game over at zero HP.
 */
#pragma warning disable 0108
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour {

	public int CurrentHp {
		get{ return m_CurrentHp; }
	}

	public bool IsLive {
		get{ return m_isLive; }
		private set{ m_isLive = value; }
	}

	[SerializeField]
	private int m_id;

	private float m_fireRate;
	private float m_Speed;
	private int m_CurrentHp;
	private int m_StartHp;
	private int m_HpLevel;
	private int m_MoveSpeedLevel;
	private int m_fireRateLevel;
	private bool m_isLive = true;

	private float m_MoveTimer;
	private float camRayLength = 100f;
	
	private int m_floorMask;
	private int m_enemyMask;
	private int m_SkillMask;
	private int m_UIMask;
	private Ray camRay;
	
	private Vector3 m_startPoint;
	private Vector3 m_touchPoint;
	private Vector3 m_playerToMouse;

	private GameObject m_bullet;
	private GameObject m_bulletEff;

	public Transform m_fireSpawn;
	public Transform m_fireEffSpawn;

	private float m_FireTimer;
	private string m_skillName = "None";
	private EnemyScript m_target;

	[SerializeField]
	private Color m_FlashColour;
	private bool m_Damaged;

	private Animator m_anim;
	private Rigidbody m_playerRigidbody;
	private Collider m_col;

	public Slider m_UIHpSlider;

	[SerializeField]
	private Image m_PlayerDamaged;
	private float m_FlashSpeed = 2f;

	private int touchNum = 0;

	void Awake() {
		// In the Lobby only the Animator is fetched; masks, physics components, the overlay
		// and the stats are set up for every other state.
		switch (Singleton<GameManagerScript>.Instance.m_GameState) {
		case GameManagerScript.GameState.Lobby:
			m_anim = GetComponent<Animator>();
			break;
		default:
			
			m_floorMask = LayerMask.GetMask("Floor");
			m_enemyMask = LayerMask.GetMask("Enemy");
			m_SkillMask = LayerMask.GetMask ("Skill");
			m_UIMask = LayerMask.GetMask ("UI");
			
			m_anim = GetComponent<Animator>();
			m_playerRigidbody = GetComponent<Rigidbody>();
			m_col = GetComponent<Collider>();
		
			// Found by the "Damaged" tag; if no such object exists, GetComponent is called on null
			// and throws.
			m_PlayerDamaged = GameObject.FindGameObjectWithTag("Damaged").GetComponent<Image> ();
		
			SetTableData();

			break;
	
		}

	}

	void Update () {
		if (Singleton<GameManagerScript>.Instance.m_GameState == GameManagerScript.GameState.Lobby) {


			// Recomputed every frame so that changed upgrade levels are picked up before play
			// starts.
			SetTableData ();
		} else {
			m_FireTimer += Time.deltaTime;
			

			// Attack runs before movement, so a target picked by this frame's touch is first fired
			// at on the next frame.
			PlayerAttack ();

		
			PlayerAction ();

		
			DamagedEff();

		}
	}
	
	/// <summary>
	/// Undoes what Death switched off and refills HP, then pushes the full value to the slider.
	/// </summary>
	void GameStart() {
		gameObject.transform.position = Vector3.zero;
		gameObject.transform.rotation = Quaternion.identity;
		
		m_startPoint = Vector3.zero;
		m_touchPoint = Vector3.zero;
		
		m_CurrentHp = m_StartHp;
		m_isLive = true;
		m_col.enabled = true;
		m_playerRigidbody.isKinematic = false;
		m_anim.applyRootMotion = true;
		
		m_target = null;
		
		PlayerHpCheck ();
	}

	void PlayerHpCheck() {
		// Shows HP as a fraction of start HP; for example, 30 of 120 gives 0.25.
		m_UIHpSlider.value = (float)m_CurrentHp / m_StartHp;
		if (m_CurrentHp <= 0) {
			Singleton<GameManagerScript>.Instance.GameOver();
		}
	}

	void Death() {
		m_isLive = false;
		
		m_col.enabled = false;
		m_playerRigidbody.isKinematic = true;

		// With root motion off, the death animation no longer moves the transform.
		m_anim.applyRootMotion = false;
		m_anim.SetTrigger ("Die");
		Singleton<SoundManagerScript>.Instance.StartAudioPlay (Singleton<SoundManagerScript>.Instance.PlayerDie);
	}
	
	void Fire () {
		
		m_bullet = BulletObjectPoolScript.m_Current.GetObject ();
		m_bullet.transform.position = m_fireSpawn.position;
		m_bullet.transform.rotation = m_fireSpawn.rotation;
		m_bullet.SetActive (true);
		
	}
	
	void FireEff() {
		
		m_bulletEff = BulletEffObjectPoolScript.m_Current.GetObject ();
		m_bulletEff.transform.position = m_fireEffSpawn.position;
		m_bulletEff.transform.rotation = m_fireEffSpawn.rotation;
		m_bulletEff.SetActive (true);
	}

	void SkillGrenade(Vector3 _pos) {
		m_bullet = GrenadePoolScript.m_Current.GetObject ();
		m_bullet.transform.position = m_fireSpawn.position;
		m_bullet.transform.rotation = m_fireSpawn.rotation;
		m_bullet.SetActive (true);
		// The grenade starts at the muzzle and is handed the floor point picked by the touch.
		m_bullet.GetComponent<GrenadeScript> ().ThrowGrenade (_pos);
	
	}

	void SkillMine() {
		m_bullet = MinePoolScript.m_Current.GetObject ();
		m_bullet.transform.position = m_fireSpawn.position;
		m_bullet.transform.rotation = m_fireSpawn.rotation;
		m_bullet.SetActive (true);
		m_bullet.GetComponent<MineScript> ().ThrowMine ();
	}

	void PlayerAttack() {
		
		if (!m_isLive)
			return;
		
		// Fires only while the target still has HP and at least m_fireRate seconds have built up;
		// the timer restarts after each shot.
		if (m_target != null && m_FireTimer >= m_fireRate && m_target.EnemyCurrentHp > 0) {
			transform.LookAt (m_target.transform);
			
			Fire ();
			
			FireEff ();
			m_FireTimer = 0f;
		}
		
		// A dead target is dropped, so the next shot needs a new tap.
		if (m_target != null && m_target.EnemyCurrentHp <= 0) {
			m_target = null;
		}
		
	}

	void PlayerAction() {
		if (m_CurrentHp <= 0 ) {
		
			return;
		}

		if (!m_isLive)
			return;

		// At a time scale of 0.5 or lower, touches are ignored and the player does not move.
		if (Time.timeScale <= 0.5f) {
			return;
		}
	
		if (Input.touchCount > 0) {
		
			Touch touch = Input.GetTouch(0);
			camRay = Camera.main.ScreenPointToRay (touch.position);
			RaycastHit hit;
		
			// A pending skill takes priority: the next began touch is spent on it, and the name
			// goes back to "None" whatever was hit.
			if (m_skillName != "None" && touch.phase == TouchPhase.Began) {
				
				Debug.Log ("skill phase : " + touch.phase);

				switch (m_skillName) {
				
				case "GrenadeButton":

					// A grenade needs a floor hit; a touch that misses the floor still clears the
					// pending skill.
					if ( Physics.Raycast (camRay, out hit, camRayLength, m_floorMask)) {
						Vector3 pos = hit.point;
						// The landing height is fixed at 0.2, whatever the height of the hit
						// point.
						pos.y = 0.2f;
						SkillGrenade (pos);
					}

					break;
				
				case "MineButton" :
					
					SkillMine ();

					break;
				
				default :
					
					break;
				}

				m_skillName = "None";
				return;

			}
			else if (Physics.Raycast (camRay, out hit, camRayLength, m_enemyMask)) {
	

				// This branch runs in every touch phase, so dragging over enemies keeps
				// retargeting. The marker arrow moves from the old target to the new one.
				if (m_target != null) {
					m_target.ArrowDisActive ();
				}
	
				m_target = hit.collider.gameObject.GetComponent<EnemyScript> ();

	
				m_target.ArrowActive ();

			}
			else if (Physics.Raycast (camRay, out hit, camRayLength, m_SkillMask)) {
				// Skill objects in the world react only to the first frame of a touch.
				if(touch.phase != TouchPhase.Began)
					return;

				hit.transform.gameObject.GetComponent<UISkillButtonScript>().SetSkillName();
		
			
			}
			else if (Physics.Raycast (camRay, out hit, camRayLength, m_floorMask) && Time.timeScale <= 1f) {

				// A floor tap shows a fading marker and starts a new straight-line move from the
				// current position.
				UIArrowInitManager.m_Current.TouchArrow(hit.point);
		
				m_playerToMouse = hit.point - transform.position;
				// Flattened so that the player turns only around the vertical axis.
				m_playerToMouse.y = 0f;
				
				m_MoveTimer = 0f;
				m_startPoint = transform.position;
				m_touchPoint = hit.point;
				
				transform.rotation = Quaternion.LookRotation (m_playerToMouse);
			}
		}
		// The move continues after the touch ends. A zero-length move, such as right after
		// GameStart, does nothing.
		float distCovered = Vector3.Distance (m_touchPoint, m_startPoint);
		if (distCovered <= 0.01f) {
			return;
		}
		// Dividing speed by distance makes the lerp advance m_Speed units per second. For example,
		// a speed of 4 over a distance of 8 adds 0.5 per second and arrives after 2 seconds. Lerp
		// clamps past 1, so the player then stays on the touch point.
		m_MoveTimer += Time.deltaTime * m_Speed / distCovered;
		transform.position = Vector3.Lerp (m_startPoint, m_touchPoint, m_MoveTimer);
	}

	void DamagedEff() {
		// m_Damaged is cleared every frame, so a hit shows the full flash colour for one frame and
		// then fades toward clear.
		if (m_Damaged) {
		
			m_PlayerDamaged.color = m_FlashColour;
		}
		else {
			
			m_PlayerDamaged.color = Color.Lerp (m_PlayerDamaged.color, Color.clear, m_FlashSpeed * Time.deltaTime);  
		}
		
		m_Damaged = false;
	}

	public void TakeDamage(int _damage) {

		// HP can go below zero; PlayerHpCheck calls game over for any value at or below zero.
		m_CurrentHp -= _damage;
		
		m_Damaged = true;
		
		Singleton<SoundManagerScript>.Instance.StartAudioPlay (Singleton<SoundManagerScript>.Instance.PlayerDamaged);
		
		PlayerHpCheck ();

	}
	
	public void SetSkill(string _skillName) {
		Debug.Log ("SetSkill");
		m_skillName = _skillName;

	}

	public void HpRecovery() {
		
		// Heals a tenth of start HP using integer division (start 95 heals 9), capped at start HP.
		m_CurrentHp = m_CurrentHp + m_StartHp / 10;
		if (m_CurrentHp > m_StartHp)
			m_CurrentHp = m_StartHp;
		
		PlayerHpCheck ();
	}

	public void SetTableData() {
		// Each stat is the base value plus the per-level step times the bought level. Fire rate
		// subtracts instead, so levels shorten the gap between shots: 0.5 − 0.05 × 3 = 0.35
		// seconds.
		m_StartHp = Singleton<PointManagerScript>.Instance.CharacterData.m_Hp
			+ Singleton<PointManagerScript>.Instance.CharacterData.m_HpPerUpgrade *
				Singleton<PointManagerScript>.Instance.PlayerData.m_HpLevel;
		
		m_Speed = Singleton<PointManagerScript>.Instance.CharacterData.m_MoveSpeed
			+ Singleton<PointManagerScript>.Instance.CharacterData.m_MoveSpeedPerUpgrade *
				Singleton<PointManagerScript>.Instance.PlayerData.m_MoveSpeedLevel;

		m_fireRate = Singleton<PointManagerScript>.Instance.CharacterData.m_FireRate
			- Singleton<PointManagerScript>.Instance.CharacterData.m_FireRatePerUpgrade *
				Singleton<PointManagerScript>.Instance.PlayerData.m_FireRateLevel;
	}

}
