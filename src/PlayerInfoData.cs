/*
 * Builds each character's saved progress from PlayerPrefs, one record per character index from 1
 * up to the count CharacterInfo has loaded, keyed by the stored character ID. GetData returns null
 * for an ID that has no record.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerInfoData
{
	public int m_CharacterId;
	public int m_HpLevel;
	public int m_MoveSpeedLevel;
	public int m_FireRateLevel;
	public int m_BulletLevel;
	public int m_LowCoolSkillLevel;
	public int m_HighCoolSkillLevel;
	public int m_Point;
	public float m_BackGroundAudioVolume;
	public float m_PlayAudioVolume;
}

public class PlayerInfo
{
	private Dictionary<int, PlayerInfoData> _dataMap = new Dictionary<int, PlayerInfoData>();

	public PlayerInfo()
	{
		SetData();
	}

	void SetData()
	{
		// Runs zero times if CharacterInfo has not loaded any rows yet.
		for (int i = 1; i <= CharacterInfo.m_CharacterCount; i++)
		{
			PlayerInfoData _playerData = new PlayerInfoData();

			// Keys are prefixed with the index, such as "2HpLevel"; a missing character key
			// defaults to the index itself.
			_playerData.m_CharacterId = PlayerPrefs.GetInt(i + "Character", i);
			_playerData.m_HpLevel = PlayerPrefs.GetInt(i + "HpLevel", 0);
			_playerData.m_MoveSpeedLevel = PlayerPrefs.GetInt(i + "MoveSpeedLevel", 0);
			_playerData.m_FireRateLevel = PlayerPrefs.GetInt(i + "FireRateLevel", 0);
			_playerData.m_BulletLevel = PlayerPrefs.GetInt(i + "BulletLevel", 0);
			_playerData.m_LowCoolSkillLevel = PlayerPrefs.GetInt(i + "LowCoolSkillLevel", 0);
			_playerData.m_HighCoolSkillLevel = PlayerPrefs.GetInt(i + "HighCoolSkillLevel", 0);
			// Point and both volumes use unprefixed keys, so every record holds the same values.
			_playerData.m_Point = PlayerPrefs.GetInt("Point", 0);
			_playerData.m_BackGroundAudioVolume = PlayerPrefs.GetFloat("BackgroundAudio", 1);
			_playerData.m_PlayAudioVolume = PlayerPrefs.GetFloat("PlayAudio", 1);

			// Two indices storing the same character ID would make Add throw.
			_dataMap.Add(_playerData.m_CharacterId, _playerData);
		}
	}

	public PlayerInfoData GetData(int index_)
	{
		if (!_dataMap.ContainsKey(index_))
		{
			return null;
		}
		return _dataMap[index_];
	}

}
