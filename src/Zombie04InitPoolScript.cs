/*
 * Pools inactive copies of one enemy prefab so that spawning reuses objects instead of
 * instantiating new ones. InitPool must run first: it builds the m_PoolAmount copies, and on later
 * calls it only switches every copy off. GetObject returns the first inactive copy without
 * activating it. ActiveObjectPool tells whether any copy is still active.
 */
#pragma warning disable 0108
using UnityEngine;
using System.Collections.Generic;

public class Zombie04InitPoolScript : MonoBehaviour, ObjectPoolScript {

	public static Zombie04InitPoolScript m_Current;
	
	[SerializeField]
	private int m_PoolAmount = 20;
	
	[SerializeField]
	private GameObject m_Target;
	[SerializeField]
	private bool m_UpStack;
	
	private List<GameObject> m_PooledObjects;
	
	/// <summary>
	/// The last instance to wake becomes m_Current.
	/// </summary>
	void Awake() {
		m_Current = this;
	}
	
	public void InitPool() {
		if (m_PooledObjects == null) {
			m_PooledObjects = new List<GameObject> ();
			
			for (int i = 0; i < m_PoolAmount; i++) {
				GameObject obj = Instantiate (m_Target);
				obj.SetActive (false);
				m_PooledObjects.Add (obj);
			}
		}
		else{
			for (int i = 0; i < m_PooledObjects.Count; i++) {
				if(m_PooledObjects[i].activeInHierarchy){
					m_PooledObjects[i].SetActive(false);
				}
			}
		}
	}
	
	public GameObject GetObject() {
		
		for (int i = 0; i < m_PooledObjects.Count; i++) {
			if (!m_PooledObjects[i].activeInHierarchy) {
				return m_PooledObjects[i];
			}	
		}
		// With m_UpStack the pool grows past m_PoolAmount, one copy at a time, and keeps that size
		// afterwards.
		if (m_UpStack) {
			GameObject obj = Instantiate(m_Target);
			obj.SetActive(false);
			m_PooledObjects.Add (obj);
			return obj;
		}
		else {
			return null;
		}
	}
	
	/// <summary>
	/// Stays true while at least one copy is active.
	/// </summary>
	public bool ActiveObjectPool() {
		for (int i = 0; i < m_PooledObjects.Count; ++i) {
			if (m_PooledObjects[i].activeInHierarchy) {
				return true;
			}
		}
		return false;
	}
	
}
