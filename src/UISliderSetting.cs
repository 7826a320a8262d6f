/*
 * Keeps the two volume sliders in step with the stored and live settings, and picks which one by
 * GameObject name. Awake loads the saved value from PlayerPrefs. Each frame, SoundManagerScript's
 * current volume is copied back whenever it differs; other object names are ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISliderSetting : MonoBehaviour {

	private Slider m_slider;

	void Awake () {
		m_slider = this.gameObject.GetComponent<Slider> ();
		SliderSetting ();
	}

	void Update () {

		SliderVolume ();
	}

	private void SliderVolume() {
		switch (this.gameObject.name) {
			case "BackgroundAudioSlider" :
				if (Singleton<SoundManagerScript>.Instance.BackgroundVolume != m_slider.value) {
					m_slider.value = Singleton<SoundManagerScript>.Instance.BackgroundVolume;
				}
			break;
			
			case "PlayAudioSlider" :
				if (Singleton<SoundManagerScript>.Instance.PlayVolume != m_slider.value) {
					m_slider.value = Singleton<SoundManagerScript>.Instance.PlayVolume;
				}
			break;
		}
	}

	private void SliderSetting() {
		switch (this.gameObject.name) {
		
		case "BackgroundAudioSlider" :
			// PlayerPrefs returns 0 for a key that has never been saved.
			m_slider.value = PlayerPrefs.GetFloat("BackgroundAudio");
		break;
		
		case "PlayAudioSlider" :
			m_slider.value = PlayerPrefs.GetFloat("PlayAudio");
		break;
		}
	}
}
