/*
 * Fades a floor touch marker and hides it. Alpha drops by 0.5 per second, so the marker vanishes
 * two seconds after InitArrow makes it opaque, or at once when the player walks into it.
 */
using UnityEngine;

public class UITouchArrowScirpt : MonoBehaviour {
	
	private SpriteRenderer m_ArrowSprite;
	private Vector4 m_ArrowSpriteColor;
	private Vector4 m_StartArrowSpriteColor = new Vector4(1f, 1f, 1f, 1f);
	private float m_AlphaColor = 1f;

	void Awake () {
		m_ArrowSprite = GetComponent<SpriteRenderer> ();
	
	}

	void Update () {
		m_AlphaColor -= Time.deltaTime * 0.5f;
		
		m_ArrowSpriteColor.Set (1f, 1f, 1f, m_AlphaColor);
		
		m_ArrowSprite.color = m_ArrowSpriteColor;
		
		if (m_AlphaColor <= 0f) {
			gameObject.SetActive(false);
		}

	}
	
	public void InitArrow() {
		m_ArrowSpriteColor = m_StartArrowSpriteColor;
		m_AlphaColor = 1f;
	}

	void OnTriggerEnter(Collider _other) {
		if (_other.gameObject.CompareTag("Player"))
			this.gameObject.SetActive (false);
	}
}
