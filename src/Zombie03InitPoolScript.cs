/*
 * Keeps a reusable pool of copies of one enemy prefab. InitPool fills the list with inactive
 * copies on its first call, and on later calls only deactivates every copy, which resets a round.
 * GetObject hands out an inactive copy that the caller positions and activates. ActiveObjectPool
 * reports whether any copy is still in play. Awake publishes the instance through m_Current.
 */
#pragma warning disable 0108
using UnityEngine;
using System.Collections.Generic;



public class Zombie03InitPoolScript : MonoBehaviour, ObjectPoolScript {

	public static Zombie03InitPoolScript m_Current;

	[SerializeField]
	private int m_PoolAmount = 20;

	[SerializeField]
	private GameObject m_Target;
	[SerializeField]
	private bool m_UpStack;

	private List<GameObject> m_PooledObjects;

	void Awake() {
		m_Current = this;
	}

	/// <summary>
	/// Must run before GetObject or ActiveObjectPool, because both read the list that is created
	/// here.
	/// </summary>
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
		// When every copy is busy, m_UpStack decides whether the pool grows by one copy or the
		// caller gets null.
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

	public bool ActiveObjectPool() {
		for (int i = 0; i < m_PooledObjects.Count; ++i) {
			if (m_PooledObjects[i].activeInHierarchy) {
				return true;
			}
		}
		return false;
	}

}
