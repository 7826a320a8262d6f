/*
 * Tracks the player's points and upgrade levels as a Singleton. Points earned in a run collect in
 * m_CurrentPoint through GetPoint. PointSum folds them into the loaded PlayerInfoData on game over
 * or ad reward and saves the total to PlayerPrefs. Each upgrade method spends points to raise one
 * level, capped by character or weapon data, and saves every level through SAVEData. Every frame
 * the upgrade panel text shows the current total, so SetPointText must have found that Text in the
 * loaded scene before Update runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class PointManagerScript : Singleton<PointManagerScript> {

    /// <summary>
    /// Selects which character's data is loaded and prefixes the per-character PlayerPrefs keys;
    /// for id 1 the key is "1HpLevel".
    /// </summary>
    private int m_ID = 1;

    private string m_CurrentPointText = "GET POINT : ";
    private string m_PointText = "POINT : ";
    private string m_AdViewPointText = " + 100";

    [SerializeField]
    private Text m_ResultPanelPointText;
    [SerializeField]
    private Text m_UpgradePanelPointText;

    /// <summary>
    /// Points earned this run that are not yet added to the saved total.
    /// </summary>
    [SerializeField]
    private int m_CurrentPoint;

    private PlayerInfoData m_PlayerData;
    private CharacterInfoData m_CharacterData;
    private WeaponInfoData m_WeaponData;

    /// <summary>
    /// Set from outside. ADReward consumes the flag and clears it, and ResultPoint uses it to
    /// decide whether to append the bonus text.
    /// </summary>
    private bool m_isADWatched;

    protected PointManagerScript() { }

    public PlayerInfoData PlayerData {
        get { return m_PlayerData; }
    }

    public CharacterInfoData CharacterData {
        get { return m_CharacterData; }
    }

    public WeaponInfoData WeaponData {
        get { return m_WeaponData; }
    }

    public bool IsADWatched {
        set { m_isADWatched = value; }
    }

    public void Init () {
        SetPointText ();
    }

    void Awake () {
        SetData ();
    }

    void Update () {
        GameProcess ();
    }

    void GameProcess () {
        CurrentPoint ();
        PointUP ();
    }

    /// <summary>
    /// Pressing Space adds 1000 to the in-memory total; the next PointSum or SAVEData writes it to
    /// PlayerPrefs.
    /// </summary>
    void PointUP () {
        if (Input.GetKeyDown (KeyCode.Space)) {
            m_PlayerData.m_Point += 1000;
        }
    }

    public void GetPoint (int _point) {
        m_CurrentPoint += _point;
    }

    public void GameOver () {
        PointSum ();
        ResultPoint ();
    }

    //SetPointText have to call in Lobby or Play Scene
    public void SetPointText () {

        // Only Lobby and Play look up Text objects; any other scene keeps the previous references.
        switch (Application.loadedLevelName) {
            case "Lobby":
            m_UpgradePanelPointText = GameObject.FindGameObjectWithTag ("UpgradePointText").GetComponent<Text> ();
            break;

            case "Play":
            m_UpgradePanelPointText = GameObject.Find ("UICanvas").transform.FindChild ("UpgradePanel").FindChild ("PointPanel").FindChild ("PointText").GetComponent<Text> ();
            m_ResultPanelPointText = GameObject.Find ("UICanvas").transform.FindChild ("ResultPanel").transform.FindChild ("PointText").GetComponent<Text> ();
            break;
        }
    }

    /// <summary>
    /// Does nothing unless the watched flag is set. Otherwise it overwrites the pending run points
    /// with 100, folds them into the total, and clears the flag so the reward is granted once.
    /// </summary>
    public void ADReward () {
        Debug.Log ("isADview " + m_isADWatched);
        if (!m_isADWatched) {
            return;
        }

        m_CurrentPoint = 100;
        PointSum ();
        m_isADWatched = false;
    }

    /// <summary>
    /// GameOver calls PointSum before this, so the shown total already includes the run. The " +
    /// 100" suffix marks an ad bonus that ADReward has not yet added.
    /// </summary>
    void ResultPoint () {
        if (Application.loadedLevelName != "Play") {
            return;
        }

        if (m_isADWatched) {
            m_ResultPanelPointText.text = m_PointText + m_PlayerData.m_Point + m_AdViewPointText;
        }
        else {
            m_ResultPanelPointText.text = m_PointText + m_PlayerData.m_Point;
        }
    }

    void CurrentPoint () {
        m_UpgradePanelPointText.text = m_PointText + m_PlayerData.m_Point;
    }

    /// <summary>
    /// With zero pending points nothing is written. For example, a total of 250 with 40 pending
    /// becomes 290, pending resets to 0, and "Point" is saved as 290.
    /// </summary>
    public void PointSum () {
        if (m_CurrentPoint == 0)
            return;

        m_PlayerData.m_Point += m_CurrentPoint;
        m_CurrentPoint = 0;

        PlayerPrefs.SetInt("Point", m_PlayerData.m_Point);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The cost is (current level + 1) * 10, so at HpLevel 2 the upgrade costs 30 points. A level
    /// at or above the max reports MAX LEVEL whatever the balance. Otherwise a short balance
    /// returns NOT ENOUGH POINT, and a successful upgrade saves before returning UPGRADE. The other
    /// five upgrade methods follow the same rule, each with its own level and cap.
    /// </summary>
    public string HpLevelUpgrade () {
        if (m_PlayerData.m_Point >= (m_PlayerData.m_HpLevel + 1) * 10 && m_PlayerData.m_HpLevel < m_CharacterData.m_MaxHpLevel) {
            m_PlayerData.m_Point -= (m_PlayerData.m_HpLevel + 1) * 10;
            m_PlayerData.m_HpLevel++;
            SAVEData();
            return ("UPGRADE");
        }
        else if (m_PlayerData.m_HpLevel >= m_CharacterData.m_MaxHpLevel) {
            return ("MAX LEVEL");
        }
        return ("NOT ENOUGH POINT");
    }

    public string SpeedLevelUpgrade () {
        if (m_PlayerData.m_Point >= (m_PlayerData.m_MoveSpeedLevel + 1) * 10 && m_PlayerData.m_MoveSpeedLevel < m_CharacterData.m_MaxMoveSpeedLevel) {
            m_PlayerData.m_Point -= (m_PlayerData.m_MoveSpeedLevel + 1) * 10;
            m_PlayerData.m_MoveSpeedLevel++;
            SAVEData ();
            return ("UPGRADE");
        }
        else if (m_PlayerData.m_MoveSpeedLevel >= m_CharacterData.m_MaxMoveSpeedLevel) {
            return ("MAX LEVEL");
        }
        return ("NOT ENOUGH POINT");
    }

    public string FireRateLevelUpgrade () {
        if (m_PlayerData.m_Point >= (m_PlayerData.m_FireRateLevel + 1) * 10 && m_PlayerData.m_FireRateLevel < m_CharacterData.m_MaxFireRateLevel) {
            m_PlayerData.m_Point -= (m_PlayerData.m_FireRateLevel + 1) * 10;
            m_PlayerData.m_FireRateLevel++;
            SAVEData();
            return ("UPGRADE");
        }
        else if (m_PlayerData.m_FireRateLevel >= m_CharacterData.m_MaxFireRateLevel) {
            return ("MAX LEVEL");
        }
        return ("NOT ENOUGH POINT");
    }

    /// <summary>
    /// Bullet, mine and grenade levels are capped by weapon data rather than character data.
    /// </summary>
    public string BulletLevelUpgrade () {
        if (m_PlayerData.m_Point >= (m_PlayerData.m_BulletLevel + 1) * 10 && m_PlayerData.m_BulletLevel < m_WeaponData.m_MaxBulletLevel) {
            m_PlayerData.m_Point -= (m_PlayerData.m_BulletLevel + 1) * 10;
            m_PlayerData.m_BulletLevel++;
            SAVEData();
            return ("UPGRADE");
        }
        else if (m_PlayerData.m_BulletLevel >= m_WeaponData.m_MaxBulletLevel) {
            return ("MAX LEVEL");
        }
        return ("NOT ENOUGH POINT");
    }

    public string MineLevelUpgrade () {
        if (m_PlayerData.m_Point >= (m_PlayerData.m_LowCoolSkillLevel + 1) * 10 && m_PlayerData.m_LowCoolSkillLevel < m_WeaponData.m_MaxLowSkillLevel) {
            m_PlayerData.m_Point -= (m_PlayerData.m_LowCoolSkillLevel + 1) * 10;
            m_PlayerData.m_LowCoolSkillLevel++;
            SAVEData();
            return ("UPGRADE");
        }
        else if (m_PlayerData.m_LowCoolSkillLevel >= m_WeaponData.m_MaxLowSkillLevel) {
            return ("MAX LEVEL");
        }
        return ("NOT ENOUGH POINT");
    }

    public string GrenadeLevelUpgrade () {
        if (m_PlayerData.m_Point >= (m_PlayerData.m_HighCoolSkillLevel + 1) * 10 && m_PlayerData.m_HighCoolSkillLevel < m_WeaponData.m_MaxHighSkillLevel) {
            m_PlayerData.m_Point -= (m_PlayerData.m_HighCoolSkillLevel + 1) * 10;
            m_PlayerData.m_HighCoolSkillLevel++;
            SAVEData();
            return ("UPGRADE");
        }
        else if (m_PlayerData.m_HighCoolSkillLevel >= m_WeaponData.m_MaxHighSkillLevel) {
            return ("MAX LEVEL");
        }
        return ("NOT ENOUGH POINT");
    }

    /// <summary>
    /// Writes every level under keys prefixed by m_ID, plus the shared "Point" total, then flushes
    /// them to storage.
    /// </summary>
    public void SAVEData () {
        PlayerPrefs.SetInt (m_ID + "Character", m_ID);
        PlayerPrefs.SetInt (m_ID + "HpLevel", m_PlayerData.m_HpLevel);
        PlayerPrefs.SetInt (m_ID + "MoveSpeedLevel", m_PlayerData.m_MoveSpeedLevel);
        PlayerPrefs.SetInt (m_ID + "FireRateLevel", m_PlayerData.m_FireRateLevel);
        PlayerPrefs.SetInt (m_ID + "BulletLevel", m_PlayerData.m_BulletLevel);
        PlayerPrefs.SetInt (m_ID + "LowCoolSkillLevel", m_PlayerData.m_LowCoolSkillLevel);
        PlayerPrefs.SetInt (m_ID + "HighCoolSkillLevel", m_PlayerData.m_HighCoolSkillLevel);
        PlayerPrefs.SetInt ("Point", m_PlayerData.m_Point);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Runs on Awake for m_ID; the upgrade methods and PointSum then change fields on these
    /// returned objects.
    /// </summary>
    private void SetData () {
        m_PlayerData = DataLoadManager.Instance.GetPlayerData (m_ID);
        m_CharacterData = DataLoadManager.Instance.GetCharacterData (m_ID);
        m_WeaponData = DataLoadManager.Instance.GetWeaponData (m_ID);
    }

    public void OnLevelWasLoaded () {
        Init ();
    }
}
