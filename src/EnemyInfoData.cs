/*
 * Defines per-enemy stats and loads them from the CSV/EnemyData resource through CSVLoader, one
 * record per row, keyed by the ID in column 1.
 */
using UnityEngine;
using System.Globalization;

public class EnemyInfoData
{
	public int m_ID;
	public int m_Hp;
	public int m_Damage;
	public float m_MoveSpeed;
	public float m_AttackRate;
	public int m_PointValue;
}

public class EnemyInfo : CSVLoader<EnemyInfoData>
{
	public EnemyInfo() : base("CSV/EnemyData") { }

	public override void SetData()
	{

	}

	public override void SetData(ref string[] columns_)
	{
		EnemyInfoData _enemyInfoData = new EnemyInfoData();

		// Columns 1 to 6 map in order to ID, hp, damage, move speed, attack rate and point value;
		// column 0 is ignored.
		_enemyInfoData.m_ID = int.Parse(columns_[1]);
		_enemyInfoData.m_Hp = int.Parse(columns_[2]);
		_enemyInfoData.m_Damage = int.Parse(columns_[3]);
		_enemyInfoData.m_MoveSpeed = float.Parse(columns_[4], CultureInfo.InvariantCulture);
		_enemyInfoData.m_AttackRate = float.Parse(columns_[5], CultureInfo.InvariantCulture);
		_enemyInfoData.m_PointValue = int.Parse(columns_[6]);

		_dataMap.Add(_enemyInfoData.m_ID, _enemyInfoData);
	}
}
