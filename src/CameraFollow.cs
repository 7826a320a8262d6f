/*
 * Makes the camera trail the player at the fixed offset captured in Start, easing toward that
 * position each physics step.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	[SerializeField]
	private Transform target;
	private Vector3 offset;
	private float smoothing = 5f;

	void Start () {
		target = Singleton<GameManagerScript>.Instance.m_PlayerContorller.transform;
		offset = transform.position - target.position;
	}

	void FixedUpdate()
	{
		Vector3 targetCamPos = target.position + offset;
		// Inside FixedUpdate, Time.deltaTime is the fixed step, so with 0.02 s the factor is 0.1
		// and a tenth of the remaining gap closes per step.
		transform.position = Vector3.Lerp(transform.position, targetCamPos, smoothing * Time.deltaTime);
	}
}
