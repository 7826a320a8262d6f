/*
 * Counts down each wave on a UI text and steers the wave flow from it. Below the spawn cut-off it
 * tells EnemyInitManagerScript to stop spawning, and at zero it sets the game manager's WaveEnd
 * flag. Below half time the text changes colour and the animator's TimeLess flag is set. After it
 * reaches zero the timer stays idle until SetWaveTime runs again.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWaveTimerScript : MonoBehaviour {
	
	public static UIWaveTimerScript m_Current;
	
	[SerializeField]
	private Text m_WaveTimerText;
	
	[SerializeField]
	private Color m_StartColor;
	
	[SerializeField]
	private Color m_HalfTimeColor;
	
	private float m_WaveTime;
	
	[SerializeField]
	private float m_StartWaveTime = 30f;
	
	private float m_HalfTime;
	
	private float m_StopSpawnTime;
	
	private bool m_isHalfTime;
	
	private bool m_StopTimer;
	
	private Animator m_anim;
	
	public float WaveTime {
		get { return m_WaveTime;}
	}
	
	public bool StopTimer {
		get { return m_StopTimer; }
		set { m_StopTimer = value; }
	}
	
	void Awake () {
		m_Current = this;
		m_anim = GetComponent<Animator> ();
		SetWaveTime();
	}

	void Update () {
		
		WaveTimer ();
	}
	
	void WaveTimer() {
		// Exactly zero marks a finished wave, so the timer stops after the frame that clamps it.
		if (m_WaveTime == 0f || m_StopTimer) {
			return;
		}
		
		if (m_WaveTime > 0f) {
			
			m_WaveTime -= Time.deltaTime;
		}
		else if(m_WaveTime <= 0f){
			
			// The tick that crosses zero only decrements; the next frame clamps the time to zero
			// and raises WaveEnd once.
			m_WaveTime = 0;
			
			Singleton<GameManagerScript>.Instance.WaveEnd = true;
		}
		
		if (m_WaveTime <= m_HalfTime && !m_isHalfTime) {
			
			m_isHalfTime = true;
			
			
		}
		
		if (m_WaveTime < m_StopSpawnTime && !EnemyInitManagerScript.m_Current.StopSpawn) {
			EnemyInitManagerScript.m_Current.StopSpawn = true;
		
		}
		
		WaveText ();
		
	}
	
	public void SetWaveTime() {
		
		switch (Application.loadedLevelName) {
			
				
			case "Play":
				m_WaveTime = m_StartWaveTime;
				m_isHalfTime = false;
				m_StopTimer = false;
				m_HalfTime = m_StartWaveTime * 0.5f;
				// Spawning is cut once the remaining time drops below the start minus 2, that is,
				// two seconds into the wave (below 28 of 30).
				m_StopSpawnTime = m_StartWaveTime - 2f;
			
				break;
			
			case "Tutorial" :
				m_WaveTime = 10f;
				m_isHalfTime = false;
				m_StopTimer = false;
				m_HalfTime = m_WaveTime * 0.5f;
		
				break;
			
			default :
		
				break;
		}
		
		
		
	}
	
	void WaveText() {
		ChangeTextColor ();
		
		switch (Application.loadedLevelName) {
			
			
			case "Play" :
				m_WaveTimerText.text = m_WaveTime.ToString ("00.00");
			
				break;
			
			case "Tutorial" :
				m_WaveTimerText.text = m_WaveTime.ToString ("000.00");
			
				break;
			
			default :
			
				break;
		}
		
	}
	
	void ChangeTextColor() {
		if (m_WaveTime < m_HalfTime) {
			m_WaveTimerText.color = m_HalfTimeColor;
			m_anim.SetBool ("TimeLess", true);
		} else {
			m_WaveTimerText.color = m_StartColor;
			m_anim.SetBool ("TimeLess", false);
		}
	}
}
