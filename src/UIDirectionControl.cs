/*
 * Saves the parent's starting local rotation and applies it each frame as this object's world
 * rotation.
 */
using UnityEngine;

public class UIDirectionControl : MonoBehaviour {
	
	private Quaternion m_RelativeRotation;
	
	public bool m_UseRelativeRotation = true;
	
	void Start () {
		m_RelativeRotation = transform.parent.localRotation;
	}

	void Update () {
		if (m_UseRelativeRotation) {
			transform.rotation = m_RelativeRotation;
		}
	}
}
