/*
 * Entry points for UI button and slider events; each one forwards to the game, UI, sound or ad
 * manager singleton.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIButtonScript : MonoBehaviour {

	private Slider m_slider;

	public void ReStartButton() {

		// The ad button becomes usable again for the new round before the game restarts.
		Singleton<UIManagerScript>.Instance.ADViewButtonInteractable (true);
		Singleton<GameManagerScript>.Instance.GameReStart ();
	}

	public void GoToLobbyButton() {
		Singleton<GameManagerScript>.Instance.GoToLobby ();
	}

	public void GameStartButton() {
		Singleton<GameManagerScript>.Instance.GoToPlay ();
	}

	public void CharacterUpgradeButton() {
		Singleton<UIManagerScript>.Instance.CharacterUpgradePanel ();
	}

	public void WeaponUpgradeButton() {
		Singleton<UIManagerScript>.Instance.WeaponUpgradePanel ();
	}

	public void HPUpgrade() {
		Singleton<UIManagerScript>.Instance.HPUpgrade ();
	}

	public void SpeedUpgrade() {
		Singleton<UIManagerScript>.Instance.SpeedUpgrade ();
	}

	public void BulletUpgrarde() {
		Singleton<UIManagerScript>.Instance.BulletUpgrade ();
	}

	public void FireRateUpgrage() {
		Singleton<UIManagerScript>.Instance.FireRateUpgrade ();
	}

	public void MineUpgrade() {
		Singleton<UIManagerScript>.Instance.MineUpgrade ();
	}

	public void GrenadeUpgrade() {
		Singleton<UIManagerScript>.Instance.GrenadeUpgrade ();
	}

	public void DisActiveResultButton() {
		Singleton<UIManagerScript>.Instance.ActiveResult (false);
	}

	public void PauseButtonClick() {
		Singleton<UIManagerScript>.Instance.PauseButtonClick ();
	}

	public void ExitUpgrade() {
		Singleton<UIManagerScript>.Instance.ExitUpgrade ();
	}

	public void LicenseButtonClick() {
		Singleton<UIManagerScript>.Instance.LicenseViewStart ();
	}

	public void LicenseOKButtonClick() {
		Singleton<UIManagerScript>.Instance.LicenseViewExit ();
	}

	public void SettingOKButtonClick() {
		// Sound settings are saved before the settings view closes.
		Singleton<SoundManagerScript>.Instance.DataSave ();
		Singleton<UIManagerScript>.Instance.SettingViewExit ();
	}

	public void SettingButtonClick() {
		Singleton<UIManagerScript>.Instance.SettingViewStart ();
	}

	public void TutorialButtonClick() {
		Singleton<GameManagerScript>.Instance.TutorialButtonClick ();
	}

	public void BackGroundAudioSetting() {

		// The slider is read from this same object, so this handler and PlayAudioSetting only
		// work on objects that carry a Slider. They skip the call when SoundManagerScript's
		// Instance is null, which happens after a singleton has been destroyed.
		m_slider = this.gameObject.GetComponent<Slider> ();

		if (Singleton<SoundManagerScript>.Instance != null) {
			Singleton<SoundManagerScript>.Instance.BackGroundAudioSetting (m_slider.value);
		}
	}

	public void PlayAudioSetting() {

		m_slider = this.gameObject.GetComponent<Slider> ();

		if (Singleton<SoundManagerScript>.Instance != null) {
			Singleton<SoundManagerScript>.Instance.PlayAudioSetting (m_slider.value);
		}
	}

	public void ViewAd() {
		// Disabled first so it can't be pressed again while the rewarded ad is showing;
		// ReStartButton turns it back on.
		Singleton<UIManagerScript>.Instance.ADViewButtonInteractable (false);
		Singleton<ADManager>.Instance.ShowRewardedAd ();
	}



}
