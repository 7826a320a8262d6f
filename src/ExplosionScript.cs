/*
 * Base for explosion effects. Subclasses compute their damage, call TriggerCheck from their
 * trigger callback, and start DisActive to switch the effect off after one second.
 */
using UnityEngine;
using System.Collections;

public abstract class ExplosionScript : MonoBehaviour {

	private EnemyScript m_enemyScript;
	private float m_explosionTime = 1.0f;

	public abstract void SetTableData();

	protected IEnumerator DisActive()
	{
		yield return new WaitForSeconds(m_explosionTime);

		gameObject.SetActive(false);

		yield return null;
	}

	protected void TriggerCheck(Collider _other, int _damage)
	{
		// Trigger colliders are ignored, so an enemy is hit only through its solid collider.
		if (_other.CompareTag("Enemy") && !_other.isTrigger)
		{
			m_enemyScript = _other.GetComponent<EnemyScript>();
			m_enemyScript.TakeDamage(_damage);
		}

		if (_other.CompareTag("Player") && !_other.isTrigger)
		{
			// The player takes half damage with integer division: 25 becomes 12.
			Singleton<GameManagerScript>.Instance.m_PlayerContorller.TakeDamage(_damage / 2);
		}
	}
}
