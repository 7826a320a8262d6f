/*
 * Copies the point total of player data entry 1 into a field at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPointTextScript : MonoBehaviour {

	private int m_PlayerPoint;

	void Start () {
		m_PlayerPoint = DataLoadManager.Instance.GetPlayerData (1).m_Point;

	}

	void Update () {
	
	}
}
