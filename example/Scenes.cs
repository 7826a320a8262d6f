/*
 * The example's part of the engine: it builds each scene (Intro, Lobby, Play, Tutorial) and the
 * prefabs, with the names, tags, layers and serialized field values that the scripts look up, and
 * wires each button to its script method as the scene wiring would.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes {

	static GameObject s_bullet;
	static GameObject s_fireEff;
	static GameObject s_mine;
	static GameObject s_grenade;
	static GameObject s_mineExplosion;
	static GameObject s_grenadeExplosion;
	static GameObject s_touchArrow;
	static GameObject[] s_zombies = new GameObject[5];

	public static void Build(string _name) {
		switch (_name) {
		case "Intro":
			IntroManager intro = Make("IntroManager").AddComponent<IntroManager>();
			Make("StartButton").AddComponent<Button>().onClick.AddListener(intro.GotoLobbyScene);
			break;
		case "Lobby":
			Transform ui = Canvas(_name);
			Button(ui, "GameStartButton");
			Button(ui, "TutorialButton", "TutorialButtonClick");
			Make("SingletonManagerInit").AddComponent<SingletonManagerInitScript>();
			break;
		case "Play":
		case "Tutorial":
			Round(_name == "Play");
			break;
		}
	}

	public static void MakePrefabs() {
		GameObject player = Prefab("player", "Player", 0);
		PlayerController controller = player.AddComponent<PlayerController>();
		controller.m_fireSpawn = Make("FireSpawn", player.transform, V(0f, 1f, 0.8f)).transform;
		controller.m_fireEffSpawn = Make("FireEffSpawn", player.transform, V(0f, 1f, 0.9f)).transform;
		GameObject hp = Make("Canvas", player.transform, V(0f, 2.5f, 0f));
		hp.AddComponent<UIDirectionControl>();
		controller.m_UIHpSlider = hp.AddComponent<Slider>();
		Set(controller, "m_FlashColour", new Color(1f, 0f, 0f, 0.1f));
		player.AddComponent<Animator>();
		player.AddComponent<Rigidbody>();
		Box(player, V(1f, 2f, 1f), V(0f, 1f, 0f));
		Resources.Register("Prefabs/Player/player", player);

		for (int i = 0; i < s_zombies.Length; i++) {
			GameObject zombie = s_zombies[i] = Prefab(i < 4 ? "Zombie0" + (i + 1) : "TutorialZombie", "Enemy", LayerMask.NameToLayer("Enemy"));
			Set(zombie.AddComponent<EnemyScript>(), "m_id", i + 1);
			zombie.AddComponent<Animator>();
			zombie.AddComponent<Rigidbody>();
			Box(zombie, V(1f, 2f, 1f), V(0f, 1f, 0f));
			Box(zombie, V(2f, 2f, 2f), V(0f, 1f, 0f)).isTrigger = true;
			Make("Arrow_target", zombie.transform, V(0f, 2.5f, 0f)).AddComponent<UIArrowControl>();
			Make("Body", zombie.transform).AddComponent<MeshRenderer>();
		}

		s_bullet = Prefab("Bullet");
		s_bullet.AddComponent<bulletScript>().m_id = 1;
		s_bullet.AddComponent<Rigidbody>();
		Box(s_bullet, V(0.2f, 0.2f, 0.2f), Vector3.zero).isTrigger = true;
		s_fireEff = Prefab("FireEff");
		s_fireEff.AddComponent<FireEffScript>();
		s_mine = Prefab("Mine");
		s_mine.AddComponent<MineScript>();
		s_mine.AddComponent<Rigidbody>();
		Box(s_mine, V(1f, 1f, 1f), Vector3.zero);
		s_grenade = Prefab("Grenade");
		s_grenade.AddComponent<GrenadeScript>();
		s_grenade.AddComponent<Rigidbody>();
		Box(s_grenade, V(0.3f, 0.3f, 0.3f), Vector3.zero);
		s_mineExplosion = Prefab("MineExplosion");
		s_mineExplosion.AddComponent<MineExplosionScript>();
		Box(s_mineExplosion, V(4f, 2f, 4f), Vector3.zero).isTrigger = true;
		s_grenadeExplosion = Prefab("GrenadeExplosion");
		s_grenadeExplosion.AddComponent<GrenadeExplosionScript>();
		Box(s_grenadeExplosion, V(4f, 2f, 4f), Vector3.zero).isTrigger = true;
		s_touchArrow = Prefab("TouchArrow");
		s_touchArrow.AddComponent<UITouchArrowScirpt>();
		s_touchArrow.AddComponent<SpriteRenderer>();
		Box(s_touchArrow, V(0.3f, 0.3f, 0.3f), Vector3.zero).isTrigger = true;
	}

	// The UI that the Lobby, Play and Tutorial share.
	static Transform Canvas(string _scene) {
		GameObject canvas = Make("UICanvas");
		Set(canvas.AddComponent<UICanvasRender>(), "m_UICanvas", canvas.AddComponent<Canvas>());
		Transform ui = canvas.transform;

		GameObject setting = Make("SettingPanel", ui);
		Transform background = Make("BackgroundPanel", setting.transform).transform;
		Slider(background, "BackgroundAudioSlider", "BackGroundAudioSetting");
		Slider(background, "PlayAudioSlider", "PlayAudioSetting");
		Button(Make("LicenseView", setting.transform).transform, "LicenseOKButton", "LicenseOKButtonClick");
		Button(setting.transform, "LicenseButton", "LicenseButtonClick");
		Button(setting.transform, "SettingOKButton", "SettingOKButtonClick");
		setting.SetActive(false);
		Button(ui, "SettingButton", "SettingButtonClick");

		Transform upgrade = Make("UpgradePanel", ui).transform;
		GameObject point = Make("PointText", Make("PointPanel", upgrade).transform);
		point.tag = "UpgradePointText";
		point.AddComponent<Text>();
		Rows(Make("CharacterPanel", Button(upgrade, "CharacterButton", "CharacterUpgradeButton").transform).transform, "HP", "HPUpgrade", "Speed", "SpeedUpgrade");
		GameObject weapon = Make("WeaponPanel", Button(upgrade, "WeaponButton", "WeaponUpgradeButton").transform);
		Rows(weapon.transform, "Bullet", "BulletUpgrarde", "FireRate", "FireRateUpgrage", "Mine", "MineUpgrade", "Grenade", "GrenadeUpgrade");
		weapon.SetActive(false);
		if (_scene != "Lobby") {
			Button(upgrade, "ExitButton", "ExitUpgrade");
		}

		Transform result = Make("UpgradeResultPanel", ui).transform;
		Make("UpgradeResultText", result).AddComponent<Text>();
		Button(result, "DisActiveResultButton");
		return ui;
	}

	// The UI and the world of a round, in Play or in the Tutorial.
	static void Round(bool _play) {
		Transform ui = Canvas(_play ? "Play" : "Tutorial");
		Transform result = Make("ResultPanel", ui).transform;
		Make("PointText", result).AddComponent<Text>();
		Button(result, "ButtonViewAd", "ViewAd");
		if (_play) {
			Button(result, "ReStartButton");
		}
		Button(result, "LobbyButton", "GoToLobbyButton");
		Button(ui, "PauseButton", "PauseButtonClick");
		GameObject damaged = Make("Damaged", ui);
		damaged.tag = "Damaged";
		damaged.AddComponent<Image>().color = Color.clear;
		GameObject timer = Make("WaveTimerText", ui);
		Text timerText = timer.AddComponent<Text>();
		timer.AddComponent<Animator>();
		UIWaveTimerScript timerScript = Set(Set(Set(timer.AddComponent<UIWaveTimerScript>(), "m_WaveTimerText", timerText), "m_StartColor", Color.white), "m_HalfTimeColor", Color.red);
		timerScript.enabled = _play;
		GameObject waveText = Make("WaveText", ui);
		waveText.AddComponent<Text>();
		UIWaveTextScript wave = waveText.AddComponent<UIWaveTextScript>();
		if (!_play) {
			Make("Text", Make("TutorialTextPanel", ui).transform).AddComponent<Text>();
			Make("TutorialManager").AddComponent<TutorialManager>();
		}

		GameObject camera = Make("Main Camera", null, V(0f, 20f, 0f));
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraFollow>();
		GameObject floor = Make("Floor");
		floor.layer = LayerMask.NameToLayer("Floor");
		Box(floor, V(40f, 1f, 40f), V(0f, -0.5f, 0f));
		Transform[] spawns = new Transform[4];
		for (int i = 0; i < spawns.Length; i++) {
			GameObject spawn = Make("SpawnPos", null, V(i < 2 ? -10f : 10f, 0f, i % 2 == 0 ? -10f : 10f));
			spawn.tag = "SpawnPos";
			spawns[i] = spawn.transform;
		}
		Set(Set(Make("EnemyInitManager").AddComponent<EnemyInitManagerScript>(), "m_SpawnPos", spawns), "m_WaveTextScript", wave);
		Make("UIArrowInitManager").AddComponent<UIArrowInitManager>();
		SkillButton(camera.transform, "MineButton", 5f, V(-4f, -10f, -6f));
		SkillButton(camera.transform, "GrenadeButton", 10f, V(-2f, -10f, -6f));

		Transform pools = Make("ObjectPools").transform;
		Pool<BulletObjectPoolScript>(pools, "BulletPool", s_bullet);
		Pool<BulletEffObjectPoolScript>(pools, "BulletEffPool", s_fireEff);
		Pool<MineExplosionPoolScript>(pools, "MinePool", s_mineExplosion);
		Pool<GrenadeExplosionPoolScript>(pools, "GrenadePool", s_grenadeExplosion);
		Pool<MinePoolScript>(pools, "MineObjectPool", s_mine);
		Pool<GrenadePoolScript>(pools, "GrenadeObjectPool", s_grenade);
		Pool<ArrowPoolScript>(pools, "ArrowPool", s_touchArrow).m_Upstack = true;
		if (_play) {
			Pool<Zombie01InitPoolScript>(pools, "Zombie01Pool", s_zombies[0]);
			Pool<Zombie02InitPoolScript>(pools, "Zombie02Pool", s_zombies[1]);
			Pool<Zombie03InitPoolScript>(pools, "Zombie03Pool", s_zombies[2]);
			Pool<Zombie04InitPoolScript>(pools, "Zombie04Pool", s_zombies[3]);
		}
		else {
			Pool<TutorialZombie01InitPool>(pools, "TutorialZombiePool", s_zombies[4]);
		}
		Make("SingletonManagerInit").AddComponent<SingletonManagerInitScript>();
	}

	static Vector3 V(float _x, float _y, float _z) {
		return new Vector3(_x, _y, _z);
	}

	static GameObject Make(string _name, Transform _parent = null, Vector3 _localPosition = default(Vector3)) {
		GameObject go = new GameObject(_name);
		go.transform.parent = _parent;
		go.transform.localPosition = _localPosition;
		return go;
	}

	static GameObject Prefab(string _name, string _tag = "Untagged", int _layer = 0) {
		GameObject prefab = GameObject.Prefab(_name);
		prefab.tag = _tag;
		prefab.layer = _layer;
		return prefab;
	}

	// Sets a serialized field, as the scene file would.
	static T Set<T>(T _target, string _field, object _value) {
		FieldInfo field = null;
		for (Type type = _target.GetType(); field == null; type = type.BaseType) {
			field = type.GetField(_field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}
		field.SetValue(_target, _value);
		return _target;
	}

	static T Pool<T>(Transform _pools, string _name, GameObject _target) where T : Component {
		return Set(Make(_name, _pools).AddComponent<T>(), "m_Target", _target);
	}

	static BoxCollider Box(GameObject _target, Vector3 _size, Vector3 _center) {
		BoxCollider box = _target.AddComponent<BoxCollider>();
		box.size = _size;
		box.center = _center;
		return box;
	}

	static UnityAction Call(UIButtonScript _script, string _method) {
		return (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), _script, _method);
	}

	static GameObject Button(Transform _parent, string _name, string _method = null) {
		GameObject go = Make(_name, _parent);
		UnityAction call = Call(go.AddComponent<UIButtonScript>(), _method ?? _name);
		go.AddComponent<Button>().onClick.AddListener(call);
		return go;
	}

	static void Slider(Transform _parent, string _name, string _method) {
		GameObject go = Make(_name, _parent);
		Slider slider = go.AddComponent<Slider>();
		go.AddComponent<UISliderSetting>();
		UnityAction call = Call(go.AddComponent<UIButtonScript>(), _method);
		slider.onValueChanged.AddListener(value => call());
	}

	// Each stat gets a panel with its level text and its upgrade button.
	static void Rows(Transform _panel, params string[] _statsAndMethods) {
		for (int i = 0; i < _statsAndMethods.Length; i += 2) {
			Transform row = Make(_statsAndMethods[i] + "Panel", _panel).transform;
			Make(_statsAndMethods[i] + "LevelText", Make("LevelPanel", row).transform).AddComponent<Text>();
			Button(row, _statsAndMethods[i + 1]);
		}
	}

	static void SkillButton(Transform _camera, string _name, float _coolTime, Vector3 _localPosition) {
		GameObject button = Make(_name, _camera, _localPosition);
		button.layer = LayerMask.NameToLayer("Skill");
		Box(button, V(1.5f, 1f, 1.5f), Vector3.zero);
		button.AddComponent<Button>();
		button.AddComponent<UISkillButtonScript>().m_SkillCoolTime = _coolTime;
		Make("CoolTimeSlider", button.transform).AddComponent<Slider>();
	}
}
