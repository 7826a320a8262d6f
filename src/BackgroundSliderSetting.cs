/*
 * Keeps a UI slider showing the background volume. Start loads the saved "BackgroundAudio"
 * preference. After that, every frame the slider is overwritten with the sound manager's
 * BackgroundVolume whenever the two differ.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackgroundSliderSetting : MonoBehaviour {

	private Slider m_backgroundSlider;

	void Awake () {
		m_backgroundSlider = GetComponent<Slider>();
	}

	void Start () {
		SliderSetting();
	}

	void Update () {
		SliderVolume();
	}

	void SliderSetting()
	{
		m_backgroundSlider.value = PlayerPrefs.GetFloat("BackgroundAudio");
	}

	void SliderVolume()
	{
		if(Singleton<SoundManagerScript>.Instance.BackgroundVolume != m_backgroundSlider.value)
		{
			m_backgroundSlider.value = Singleton<SoundManagerScript>.Instance.BackgroundVolume;
		}
	}
}
