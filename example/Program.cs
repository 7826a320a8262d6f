/*
 * The start. It plays the engine's part and no more: builds the scenes (Scenes.cs), starts at the
 * Intro, steps frames, takes typed commands as the player's hands and prints what the screen would
 * show. The prefs file is named by the PLAYERPREFS setting, else playerprefs.txt.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Game {

	const float c_frame = 0.02f;

	public Game(string _prefsFile, bool _android = false) {
		Application.Reset();
		Application.platform = _android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
		Application.sceneBuilder = Scenes.Build;
		PlayerPrefs.Open(_prefsFile);
		Scenes.MakePrefabs();
		Application.LoadLevel("Intro");
		Application.Step(c_frame);
	}

	public static void Main(string[] _args) {
		Game game = new Game(Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt", _args.Contains("--android"));
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit") {
			try {
				Console.Write(game.Run(line));
			}
			catch (Exception e) {
				Console.WriteLine(e);
			}
		}
	}

	// Runs one command, at least one frame; gives what the screen shows for `show`, else a remark or null.
	public string Run(string _line) {
		string[] words = _line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string said = null;
		switch (words.Length == 0 ? "" : words[0]) {
		case "tap":
			Vector3 camera = Camera.main == null ? Vector3.zero : Camera.main.transform.position;
			Vector2 screen = new Vector2(Number(words[1]) - camera.x, Number(words[2]) - camera.z);
			Input.AddTouch(TouchPhase.Began, screen);
			Application.Step(c_frame);
			Input.AddTouch(TouchPhase.Ended, screen);
			break;
		case "press":
			Button button = Live<Button>().FirstOrDefault(b => b.gameObject.name == words[1]);
			if (button != null && button.interactable) {
				button.onClick.Invoke();
			}
			else {
				said = "no active button " + words[1] + "\n";
			}
			break;
		case "slide":
			Slider slider = Live<Slider>().FirstOrDefault(s => s.gameObject.name == words[1]);
			if (slider != null) {
				slider.value = Number(words[2]);
			}
			else {
				said = "no active slider " + words[1] + "\n";
			}
			break;
		case "key":
			Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
			break;
		case "wait":
			for (int i = 1; i < Math.Round(Number(words[1]) / c_frame); i++) {
				Application.Step(c_frame);
			}
			break;
		case "show":
			Application.Step(c_frame);
			return Show();
		default:
			said = "commands: tap X Z, press NAME, slide NAME VALUE, key NAME, wait SECONDS, show, quit\n";
			break;
		}
		Application.Step(c_frame);
		return said;
	}

	static float Number(string _word) {
		return float.Parse(_word, CultureInfo.InvariantCulture);
	}

	static IEnumerable<T> Live<T>() {
		return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>();
	}

	static string Show() {
		StringBuilder screen = new StringBuilder("scene " + Application.loadedLevelName + "\n");
		foreach (Text text in Live<Text>()) {
			screen.AppendLine("text " + text.gameObject.name + ": " + text.text.Replace("\n", " "));
		}
		foreach (Slider slider in Live<Slider>()) {
			screen.AppendLine("slider " + slider.gameObject.name + ": " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
		}
		foreach (Button button in Live<Button>()) {
			screen.AppendLine("button " + button.gameObject.name + (button.interactable ? "" : " off"));
		}
		foreach (PlayerController player in Live<PlayerController>()) {
			Vector3 forward = player.transform.forward;
			double heading = (Math.Atan2(forward.x, forward.z) * 180.0 / Math.PI + 360.0) % 360.0;
			screen.AppendLine("player " + player.transform.position + " heading " + heading.ToString("0") + " HP " + player.CurrentHp + (player.IsLive ? "" : " dead"));
		}
		foreach (EnemyScript zombie in Live<EnemyScript>()) {
			screen.AppendLine("zombie " + zombie.gameObject.name + " " + zombie.transform.position + " HP " + zombie.EnemyCurrentHp);
		}
		foreach (UISkillButtonScript skill in Live<UISkillButtonScript>()) {
			Vector3 position = skill.transform.position;
			screen.AppendLine("skill " + skill.gameObject.name + " at " + position.x.ToString("0.##", CultureInfo.InvariantCulture) + " " + position.z.ToString("0.##", CultureInfo.InvariantCulture));
		}
		foreach (AudioSource audio in Live<AudioSource>()) {
			screen.AppendLine("audio " + audio.gameObject.name + ": " + (audio.isPlaying ? audio.clip.name : "stopped") + " volume " + audio.volume.ToString("0.##", CultureInfo.InvariantCulture));
		}
		if (Time.timeScale != 1f) {
			screen.AppendLine("time scale " + Time.timeScale);
		}
		return screen.ToString();
	}
}
