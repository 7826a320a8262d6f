/*
 * Calls Init on all five managers when this object wakes, in a fixed order: game, points, UI,
 * sound, then ads.
 */
using UnityEngine;

public class SingletonManagerInitScript : MonoBehaviour {
	
	void Awake () {
        Singleton<GameManagerScript>.Instance.Init();
        Singleton<PointManagerScript>.Instance.Init();
        Singleton<UIManagerScript>.Instance.Init();
        Singleton<SoundManagerScript>.Instance.Init();
        Singleton<ADManager>.Instance.Init();
    }
}
