/*
 * Runs a skill button's cooldown on a slider. When the skill object is tapped through
 * PlayerController, it hands over its GameObject name as the pending skill, so the name must match
 * PlayerController's cases, such as "GrenadeButton".
 */
using UnityEngine;
using UnityEngine.UI;

public class UISkillButtonScript : MonoBehaviour {

	public float m_SkillCoolTime;
	
	private float m_currentCoolTime;

	private Button m_button;
	private Slider m_slider;

	void Awake () {
		m_button = GetComponent<Button> ();
		m_slider = GetComponentInChildren<Slider> ();
	}

	void Start() {
		// The slider counts seconds, so its maximum is the cooldown length.
		m_slider.maxValue = m_SkillCoolTime;
	}
	
	// Update is called once per frame
	void Update () {
		CoolTimeCheck ();
	}

	public void SetSkillName() {
		if(!m_button.interactable)
		{
			// PlayerController calls this only on began touches, so a button that is cooling down
			// sets nothing.
			if(Input.GetTouch(0).phase != TouchPhase.Ended)
				return;
		}
		Debug.Log ("SetskillName");
		Singleton<GameManagerScript>.Instance.m_PlayerContorller.SetSkill (this.gameObject.name);
		
		
	}

	void CoolTimeCheck() {
		if (m_button.interactable) {
			return;
		}

		// Fills by elapsed time; a 5-second cooldown re-enables the button after 5 seconds, with
		// the value clamped to the maximum.
		if (m_slider.value < m_SkillCoolTime) {
			if(m_button.interactable) {
			m_button.interactable = false;
			}
			m_slider.value += Time.deltaTime;
		}
		else if (m_slider.value >= m_SkillCoolTime && m_button.interactable == false) {
			m_slider.value = m_SkillCoolTime; 
			m_button.interactable = true;
		}
	}

	public void CoolTimeStart() {
		m_button.interactable = false;
		m_slider.value = 0f;
	}
}
