/*
 * Holds weapon damage values, per-upgrade increments and level caps. CSVLoader loads them from
 * CSV/WeaponData, one record per row keyed by ID. The explosion scripts combine a skill's base
 * damage, its increment and the player's level into their damage.
 */
using UnityEngine;

public class WeaponInfoData
{
	public int m_ID;
	public int m_BulletDamage;
	public int m_LowSkillDamage;
	public int m_HighSkillDamage;
	public int m_BulletPerUpgrade;
	public int m_LowSkillPerUpgrade;
	public int m_HighSkillPerUpgrade;
	public int m_MaxBulletLevel;
	public int m_MaxLowSkillLevel;
	public int m_MaxHighSkillLevel;
}

public class WeaponInfo : CSVLoader<WeaponInfoData>
{
	public WeaponInfo() : base("CSV/WeaponData") { }

	public override void SetData()
	{

	}

	public override void SetData(ref string[] columns_)
	{
		WeaponInfoData _weaponInfoData = new WeaponInfoData();

		// Column 0 is skipped; columns 1 to 10 are all integers, in the field order above.
		_weaponInfoData.m_ID = int.Parse(columns_[1]);
		_weaponInfoData.m_BulletDamage = int.Parse(columns_[2]);
		_weaponInfoData.m_LowSkillDamage = int.Parse(columns_[3]);
		_weaponInfoData.m_HighSkillDamage = int.Parse(columns_[4]);
		_weaponInfoData.m_BulletPerUpgrade = int.Parse(columns_[5]);
		_weaponInfoData.m_LowSkillPerUpgrade = int.Parse(columns_[6]);
		_weaponInfoData.m_HighSkillPerUpgrade = int.Parse(columns_[7]);
		_weaponInfoData.m_MaxBulletLevel = int.Parse(columns_[8]);
		_weaponInfoData.m_MaxLowSkillLevel = int.Parse(columns_[9]);
		_weaponInfoData.m_MaxHighSkillLevel = int.Parse(columns_[10]);

		// A repeated ID makes Add throw and stops the load.
		_dataMap.Add(_weaponInfoData.m_ID, _weaponInfoData);
	}
}
