/*
 * Switches its effect object off one second after each activation, and cancels the pending call if
 * the object is disabled sooner.
 */
using UnityEngine;

public class FireEffScript : MonoBehaviour {

	void OnEnable()
	{
		Invoke("DisActive", 1);
	}

	void OnDisable()
	{
		CancelInvoke("DisActive");
	}

	void DisActive()
	{
		gameObject.SetActive(false);
	}

}
