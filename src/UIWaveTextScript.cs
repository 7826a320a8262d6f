/*
 * Setting WaveShow makes the next Update write a red "WAVE n", with n taken from
 * EnemyInitManagerScript; the text then fades out.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWaveTextScript : MonoBehaviour {

	private Text m_WaveText;
	
	private bool m_WaveShow;
	
	private Color m_TextColor = Color.red;
	
	private float m_TextShownTime;
	
	public bool WaveShow {
		set { m_WaveShow = value;}
	}
	
	void Awake () {
		m_WaveText = GetComponent<Text> ();
	}

	void Update () {
		
		WaveLevelText ();
	}
	
	void WaveLevelText() {
		if (m_WaveShow) {
			m_WaveText.color = m_TextColor;
			
			
			m_WaveText.text = "WAVE " + EnemyInitManagerScript.m_Current.WaveLevel;
			
			m_TextShownTime = 0f;
		}
		else {
			
			// The lerp step grows by 0.05 per second and is applied to the already faded colour,
			// so the fade speeds up.
			m_TextShownTime += Time.deltaTime * 0.05f;
			
			m_WaveText.color = Color.Lerp (m_WaveText.color, Color.clear, m_TextShownTime);
		}
		
		if (m_WaveShow) {
			m_WaveShow = false;
		}
		
	}
}
