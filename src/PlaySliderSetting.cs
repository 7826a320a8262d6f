/*
 * Keeps the attached Slider matched to the sound manager's play volume. Start loads the saved
 * "PlayAudio" value, and each Update copies PlayVolume onto the slider whenever the two differ.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlaySliderSetting : MonoBehaviour {

    private Slider m_playSlider;

    void Awake()
    {
        m_playSlider = GetComponent<Slider>();
    }

	void Start () {
        SliderSetting();
    }

    void Update()
    {
        SliderVolume();
    }

    void SliderSetting()
    {
        m_playSlider.value = PlayerPrefs.GetFloat("PlayAudio");
        Debug.Log(m_playSlider.value);
        Debug.Log("slider setting");
    }

    void SliderVolume()
    {
        if (Singleton<SoundManagerScript>.Instance.PlayVolume != m_playSlider.value)
        {
            m_playSlider.value = Singleton<SoundManagerScript>.Instance.PlayVolume;
        }
    }
}
