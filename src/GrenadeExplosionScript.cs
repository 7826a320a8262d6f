/*
 * Explosion for the high-cooldown skill: it plays the grenade sound, deals table-based damage to
 * anything entering its trigger, then deactivates.
 */
using UnityEngine;

public class GrenadeExplosionScript : ExplosionScript {

	[SerializeField]
	private int m_id;
	private int m_damage;

	void Awake () {
		SetTableData();
	}

	void OnEnable()
	{
		Singleton<SoundManagerScript>.Instance.StartAudioPlay(Singleton<SoundManagerScript>.Instance.GrenadeExplosion);
		StartCoroutine(DisActive());
	}

	void OnTriggerEnter(Collider other)
	{
		TriggerCheck(other, m_damage);
	}

	public override void SetTableData()
	{
		// Damage is the base plus the per-upgrade bonus times the skill level, computed once in
		// Awake. Example: base 50, bonus 10 and level 2 give 70.
		m_damage = Singleton<PointManagerScript>.Instance.WeaponData.m_HighSkillDamage + Singleton<PointManagerScript>.Instance.WeaponData.m_HighSkillPerUpgrade * Singleton<PointManagerScript>.Instance.PlayerData.m_HighCoolSkillLevel;
	}

}
