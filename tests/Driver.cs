using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Engine state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game through the example's scenes and typed commands, as a user would.
public class Driver {

	public readonly string m_prefs;
	private Game m_game;

	public Driver(bool _android = false, string _prefs = null) {
		m_prefs = _prefs ?? Path.GetTempFileName();
		m_game = new Game(m_prefs, _android);
	}

	public static Driver InLobby(string _prefs = null) {
		Driver driver = new Driver(false, _prefs);
		driver.Run("press StartButton");
		return driver;
	}

	public static Driver InPlay() {
		Driver driver = InLobby();
		driver.Run("press GameStartButton", "wait 0.1");
		return driver;
	}

	// Runs the lines; gives what the last one printed.
	public string Run(params string[] _lines) {
		string printed = null;
		foreach (string line in _lines) {
			printed = m_game.Run(line);
		}
		return printed;
	}

	public void Tap(Component _target) {
		Tap(_target.transform.position);
	}

	public void Tap(Vector3 _point) {
		Run(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", _point.x, _point.z));
	}

	public static T[] Live<T>() {
		return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
	}

	public static T Named<T>(string _name) where T : Component {
		return Live<T>().FirstOrDefault(c => c.gameObject.name == _name);
	}

	public static PlayerController Player {
		get { return Live<PlayerController>().Single(); }
	}

	public static EnemyScript[] Standing {
		get { return Live<EnemyScript>().Where(z => z.EnemyCurrentHp > 0).ToArray(); }
	}

	public static bool Targeted(EnemyScript _zombie) {
		return _zombie.transform.FindChild("Arrow_target").gameObject.activeSelf;
	}

	public static string Sound {
		get { return Named<AudioSource>("PlaySound").clip.name; }
	}

	// Runs frames until the condition holds, failing after the given seconds.
	public void WaitUntil(Func<bool> _done, float _seconds) {
		for (float t = 0f; !_done(); t += 0.02f) {
			Assert.True(t < _seconds, "still waiting after " + _seconds + " s");
			Run("wait 0.02");
		}
	}

	// Plays until the condition holds: whenever the player has no target, it taps the nearest
	// standing zombie.
	public void Fight(Func<bool> _done, float _seconds) {
		WaitUntil(() => {
			EnemyScript nearest = Standing.OrderBy(z => Vector3.Distance(z.transform.position, Player.transform.position)).FirstOrDefault();
			if (nearest != null && !Standing.Any(Targeted)) {
				Tap(nearest);
			}
			return _done();
		}, _seconds);
	}

	public static float Timer {
		get { return float.Parse(Named<Text>("WaveTimerText").text, CultureInfo.InvariantCulture); }
	}
}
