/*
 * Loads character stat rows from a CSV text asset into an ID-keyed table. CSVLoader's constructor
 * reads the Resources file, drops the first line as a header, splits each later line on commas and
 * hands the columns to the subclass's SetData, which builds a record and stores it by ID.
 * CharacterInfo also counts the rows it parses in a static field. PlayerInfo uses that count to
 * decide how many save slots to read, so CharacterInfo must be built before PlayerInfo.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using System.Globalization;

public abstract class CSVLoader<T> where T : class
{
	protected Dictionary<int, T> _dataMap = new Dictionary<int, T>();
	public CSVLoader(string fileName_)
	{
		TextAsset _textAsset = (TextAsset)Resources.Load(fileName_, typeof(TextAsset));
		StringReader _reader = new StringReader(_textAsset.text);

		// The first ReadLine discards the header row.
		var templine = _reader.ReadLine();

		while ((templine = _reader.ReadLine()) != null)
		{
			// This is a plain comma split, so a field that itself holds a comma would shift every
			// later column.
			string[] columns = templine.Split(',');
			SetData(ref columns);
		}
	}
	public T GetData(int index_)
	{
		// An unknown ID gives null rather than throwing.
		if (!_dataMap.ContainsKey(index_))
		{
			return null;
		}
		return _dataMap[index_];
	}

	public abstract void SetData(ref string[] columns_);
	public abstract void SetData();
}

public class CharacterInfoData
{
	public int m_ID;
	public int m_Hp;
	public float m_MoveSpeed;
	public float m_FireRate;
	public int m_HpPerUpgrade;
	public float m_MoveSpeedPerUpgrade;
	public float m_FireRatePerUpgrade;
	public int m_MaxHpLevel;
	public int m_MaxMoveSpeedLevel;
	public int m_MaxFireRateLevel;
}

public class CharacterInfo : CSVLoader<CharacterInfoData>
{
	public static int m_CharacterCount = 0;
	public CharacterInfo() : base("CSV/CharacterData") { }

	public override void SetData()
	{

	}

	public override void SetData(ref string[] columns_)
	{
		CharacterInfoData _characterInfoData = new CharacterInfoData();

		// Column 0 is skipped; the ID comes from column 1.
		_characterInfoData.m_ID = int.Parse(columns_[1]);
		_characterInfoData.m_Hp = int.Parse(columns_[2]);
		// Floats parse with the invariant culture, so "1.5" reads the same whatever the device
		// locale.
		_characterInfoData.m_MoveSpeed = float.Parse(columns_[3], CultureInfo.InvariantCulture);
		_characterInfoData.m_FireRate = float.Parse(columns_[4], CultureInfo.InvariantCulture);
		_characterInfoData.m_HpPerUpgrade = int.Parse(columns_[5]);
		_characterInfoData.m_MoveSpeedPerUpgrade = float.Parse(columns_[6], CultureInfo.InvariantCulture);
		_characterInfoData.m_FireRatePerUpgrade = float.Parse(columns_[7], CultureInfo.InvariantCulture);
		_characterInfoData.m_MaxHpLevel = int.Parse(columns_[8]);
		_characterInfoData.m_MaxMoveSpeedLevel = int.Parse(columns_[9]);
		_characterInfoData.m_MaxFireRateLevel = int.Parse(columns_[10]);

		// A repeated ID makes Dictionary.Add throw, which ends the load inside the constructor.
		_dataMap.Add(_characterInfoData.m_ID, _characterInfoData);
		m_CharacterCount++;
	}
}
