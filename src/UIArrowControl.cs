/*
 * Saves the object's starting local rotation and, while the flag is set, applies it each frame as
 * the world rotation.
 */
using UnityEngine;

public class UIArrowControl : MonoBehaviour {
	
	private Quaternion m_RelativeRotation;
	
	public bool m_UseRelativeRotation = true;
	
	// Use this for initialization
	void Start () {
		m_RelativeRotation = transform.localRotation;
	}

	void Update () {
		if (m_UseRelativeRotation) {
			transform.rotation = m_RelativeRotation;
		}
	}

}
