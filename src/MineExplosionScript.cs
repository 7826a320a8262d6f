/*
 * Explosion for the low-cooldown skill, using the mine sound and damage scaled by the low skill
 * level.
 */
using UnityEngine;

public class MineExplosionScript : ExplosionScript {

	public int m_id;
	private int m_damage;

	void Awake () {
		SetTableData();
	}

	void OnEnable()
	{
		Singleton<SoundManagerScript>.Instance.StartAudioPlay(Singleton<SoundManagerScript>.Instance.MineExplosion);
		StartCoroutine(DisActive());
	}

	void OnTriggerEnter(Collider other)
	{
		TriggerCheck(other, m_damage);
	}

	public override void SetTableData()
	{
		// Damage is fixed in Awake, so an existing instance does not pick up a later change to
		// LowCoolSkillLevel.
		m_damage = Singleton<PointManagerScript>.Instance.WeaponData.m_LowSkillDamage + Singleton<PointManagerScript>.Instance.WeaponData.m_LowSkillPerUpgrade * Singleton<PointManagerScript>.Instance.PlayerData.m_LowCoolSkillLevel;
	}
}
