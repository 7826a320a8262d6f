using UnityEngine;

public class DataLoadManager : Singleton<DataLoadManager> {

	private CharacterInfo m_CharacterInfo;
	private WeaponInfo m_WeaponInfo;
	private EnemyInfo m_EnemyInfo;
	private PlayerInfo m_PlayerInfo;

	protected DataLoadManager () { }

	public void Init () {
		// PlayerInfo counts its rows through CharacterInfo.m_CharacterCount, so CharacterInfo loads first.
		m_CharacterInfo = new CharacterInfo ();
		m_WeaponInfo = new WeaponInfo ();
		m_EnemyInfo = new EnemyInfo ();
		m_PlayerInfo = new PlayerInfo ();
	}

	public PlayerInfoData GetPlayerData (int _id) {
		return m_PlayerInfo.GetData (_id);
	}

	public CharacterInfoData GetCharacterData (int _id) {
		return m_CharacterInfo.GetData (_id);
	}

	public WeaponInfoData GetWeaponData (int _id) {
		return m_WeaponInfo.GetData (_id);
	}

	public EnemyInfoData GetEnemyData (int _id) {
		return m_EnemyInfo.GetData (_id);
	}
}
