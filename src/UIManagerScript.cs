/*
 * Drives the scene's upgrade, result, setting and license panels as a singleton manager. Init,
 * also run from OnLevelWasLoaded, looks up every panel and text by path under UICanvas. In the
 * Play or Tutorial scene it also finds the result panel and starts the wave timer. While the
 * upgrade panel is open, Update rewrites six level labels each frame from PointManagerScript data.
 * PauseButtonClick freezes time and opens the upgrade panel, the upgrade buttons forward to
 * PointManagerScript and show its message, and ExitUpgrade saves, pushes the new levels into the
 * player and three pools, and resumes time.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIManagerScript : Singleton<UIManagerScript>
{
    //캐릭터 업그레이드 패널
    GameObject m_CharacterPanel;
    //웨폰 업그레이드 패널
    GameObject m_WeaponPanel;
    //hp레벨 텍스트
    Text m_HplevelText;
    //이동속도 레벨 텍스트
    Text m_SpeedlevelText;
    //총알 레벨 텍스트
    Text m_BulletlevelText;
    //총 연사력 레벨 텍스트
    Text m_FireRatelevelText;
    //지뢰 포인트및 인원 업그레이드
    Text m_MinelevelText;
    //수류탄 포인트 및 인원 업그레이드
    Text m_GrenadelevelText;

    //게임 결과 UI
    GameObject m_UIGameResult;

    //강화패널
    GameObject m_UIUpgradePanel;
    //업그레이드 결과 패널
    GameObject m_UIUpgradeResultPanel;
    //업그레이드 결과 텍스트
    Text m_UIUpgradeResultText;


    #region 라이언스
    //라이선스 패널
    [SerializeField]
    GameObject m_LicensePanel;
    //세팅 패널
    [SerializeField]
    GameObject m_SettingPanel;
    #endregion

    // Use this for initialization
    protected UIManagerScript()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // LevelTextSet reads m_UIUpgradePanel, so Init must have run before the first Update.
        LevelTextSet();
    }

    public void Init()
    {
        UISetting();
        // Scene names are compared exactly; in any other scene GameStart is skipped and the result
        // panel is never looked up.
        if (Application.loadedLevelName == "Play" || Application.loadedLevelName == "Tutorial")
        {
            GameStart();
        }
    }
    //UI세팅
    void UISetting()
    {
        // Each lookup walks a fixed path of child names from UICanvas, so renaming or moving any
        // of these objects breaks the chain at that step.
        m_CharacterPanel = GameObject.Find("UICanvas").transform.FindChild("UpgradePanel").FindChild("CharacterButton").FindChild("CharacterPanel").gameObject;
        m_WeaponPanel = GameObject.Find("UICanvas").transform.FindChild("UpgradePanel").FindChild("WeaponButton").FindChild("WeaponPanel").gameObject;

        m_HplevelText = m_CharacterPanel.transform.FindChild("HPPanel").FindChild("LevelPanel").FindChild("HPLevelText").gameObject.GetComponent<Text>();
        m_SpeedlevelText = m_CharacterPanel.transform.FindChild("SpeedPanel").FindChild("LevelPanel").FindChild("SpeedLevelText").gameObject.GetComponent<Text>();
        m_BulletlevelText = m_WeaponPanel.transform.FindChild("BulletPanel").FindChild("LevelPanel").FindChild("BulletLevelText").gameObject.GetComponent<Text>();
        m_FireRatelevelText = m_WeaponPanel.transform.FindChild("FireRatePanel").FindChild("LevelPanel").FindChild("FireRateLevelText").gameObject.GetComponent<Text>();
        m_MinelevelText = m_WeaponPanel.transform.FindChild("MinePanel").FindChild("LevelPanel").FindChild("MineLevelText").gameObject.GetComponent<Text>();
        m_GrenadelevelText = m_WeaponPanel.transform.FindChild("GrenadePanel").FindChild("LevelPanel").FindChild("GrenadeLevelText").gameObject.GetComponent<Text>();

        m_UIUpgradePanel = GameObject.Find("UICanvas").transform.FindChild("UpgradePanel").gameObject;
        //업그레이드 결과 패널
        m_UIUpgradeResultPanel = GameObject.Find("UICanvas").transform.FindChild("UpgradeResultPanel").gameObject;
        m_UIUpgradeResultText = m_UIUpgradeResultPanel.transform.FindChild("UpgradeResultText").gameObject.GetComponent<Text>();
        // The result, setting and license panels start hidden; the upgrade panel is hidden only in
        // the Play and Tutorial scenes, through GameResultUISeting.
        m_UIUpgradeResultPanel.SetActive(false);

        // These lookups replace whatever was assigned to the serialized fields in the inspector.
        m_SettingPanel = GameObject.Find("UICanvas").transform.FindChild("SettingPanel").gameObject;
        m_SettingPanel.SetActive(false);
        m_LicensePanel = GameObject.Find("UICanvas").transform.FindChild("SettingPanel").FindChild("LicenseView").gameObject;
        m_LicensePanel.SetActive(false);

        if (Application.loadedLevelName == "Play" || Application.loadedLevelName == "Tutorial")
        {
            GameResultUISeting();
        }

     
    }
    void GameResultUISeting()
    {
        m_UIGameResult = GameObject.Find("UICanvas").transform.FindChild("ResultPanel").gameObject;

       m_UIUpgradePanel.SetActive(false);
       m_UIGameResult.SetActive(false);

    }
    //HP업그레이드 포인트 표시
    string HpLevelTextSetting()
    {
        // The cost is (level + 1) × 10 points, so HP level 3 gives "3 -> 4 : 40 POINT". Only a
        // level exactly equal to the maximum shows MAX LEVEL.
        if(PointManagerScript.Instance.PlayerData.m_HpLevel == PointManagerScript.Instance.CharacterData.m_MaxHpLevel)
        return "MAX LEVEL";
        else
        return (PointManagerScript.Instance.PlayerData.m_HpLevel) + " -> " + (PointManagerScript.Instance.PlayerData.m_HpLevel+1) + " : " 
            + ((PointManagerScript.Instance.PlayerData.m_HpLevel + 1) * 10) + " POINT";
    }
    //이동속도 업그레이드 포인트 표시
    string SpeedLevelTextSetting()
    {
        if (PointManagerScript.Instance.PlayerData.m_MoveSpeedLevel == PointManagerScript.Instance.CharacterData.m_MaxMoveSpeedLevel)
            return "MAX LEVEL";
        else
            return (PointManagerScript.Instance.PlayerData.m_MoveSpeedLevel) + " -> " + (PointManagerScript.Instance.PlayerData.m_MoveSpeedLevel + 1) + " : " 
                + ((PointManagerScript.Instance.PlayerData.m_MoveSpeedLevel+1) * 10) + " POINT";
    }
    // 연사력 업그레이드 포인트 표시
    string FireRateLevelTextSetting()
    {
        if (PointManagerScript.Instance.PlayerData.m_FireRateLevel == PointManagerScript.Instance.CharacterData.m_MaxFireRateLevel)
            return "MAX LEVEL";
        else
            return (PointManagerScript.Instance.PlayerData.m_FireRateLevel) + " -> " + (PointManagerScript.Instance.PlayerData.m_FireRateLevel + 1) + " : "
                  + (((PointManagerScript.Instance.PlayerData.m_FireRateLevel + 1) * 10)) + " POINT";
    }
    //총알 피해 업그레이드 포인트 표시
    string BulletLevelTextSetting()
    {
        if (PointManagerScript.Instance.PlayerData.m_BulletLevel == PointManagerScript.Instance.WeaponData.m_MaxBulletLevel)
            return "MAX LEVEL";
        else
            return PointManagerScript.Instance.PlayerData.m_BulletLevel + " -> " + (PointManagerScript.Instance.PlayerData.m_BulletLevel + 1) + " : " 
                + ((PointManagerScript.Instance.PlayerData.m_BulletLevel + 1) * 10) + " POINT";
    }
    //지뢰 쿨타임및 개수 업그레이드 포인트 표시
    string MineLevelTextSetting()
    {
        // The mine label uses the low-cool skill level and its maximum from WeaponData, with the
        // same cost rule as the other labels.
        if (PointManagerScript.Instance.PlayerData.m_LowCoolSkillLevel == PointManagerScript.Instance.WeaponData.m_MaxLowSkillLevel)
            return "MAX LEVEL";
        else
            return PointManagerScript.Instance.PlayerData.m_LowCoolSkillLevel + " -> " + (PointManagerScript.Instance.PlayerData.m_LowCoolSkillLevel + 1) + " : " 
                + ((PointManagerScript.Instance.PlayerData.m_LowCoolSkillLevel + 1) * 10) + " POINT";
    }
    //수류탄 쿨타임및 개수 업그레이드 포인트 표시
    string GrenadeLevelTextSetting()
    {
        if (PointManagerScript.Instance.PlayerData.m_HighCoolSkillLevel == PointManagerScript.Instance.WeaponData.m_MaxHighSkillLevel)
            return "MAX LEVEL";
        else
            return PointManagerScript.Instance.PlayerData.m_HighCoolSkillLevel + " -> " + (PointManagerScript.Instance.PlayerData.m_HighCoolSkillLevel + 1)  + " : "
             + ((PointManagerScript.Instance.PlayerData.m_HighCoolSkillLevel + 1) * 10) + " POINT";
    }
    //각각의 세팅된 값 출력
    void LevelTextSet()
    {
        // Skipping while the panel is hidden avoids rebuilding six strings every frame; Update
        // still runs at timeScale 0, so the labels stay current while paused.
        if (!m_UIUpgradePanel.activeInHierarchy)
            return;
        m_HplevelText.text = HpLevelTextSetting();
        m_SpeedlevelText.text = SpeedLevelTextSetting();
        m_FireRatelevelText.text = FireRateLevelTextSetting();
        m_BulletlevelText.text = BulletLevelTextSetting();
        m_MinelevelText.text = MineLevelTextSetting();
        m_GrenadelevelText.text = GrenadeLevelTextSetting();
    }

    public void GameOver()
    {
        m_UIGameResult.SetActive(true);
        // Sets the wave timer's StopTimer flag rather than calling a method on it.
        UIWaveTimerScript.m_Current.StopTimer = true;
    }

    public void GameStart()
    {
        // Needs m_UIGameResult from GameResultUISeting, so it only works after Init in the Play or
        // Tutorial scene.
        m_UIGameResult.SetActive(false);

        // Resets the wave time through the static UIWaveTimerScript instance, which must already
        // exist.
        UIWaveTimerScript.m_Current.SetWaveTime();
    }
    public void TutorialStart()
    {
        m_UIGameResult.SetActive(false);
    }
  

    public void CharacterUpgradePanel()
    {
        // The two tabs are exclusive: showing one hides the other.
        m_CharacterPanel.SetActive(true);
        m_WeaponPanel.SetActive(false);
    }

    public void WeaponUpgradePanel()
    {
        m_CharacterPanel.SetActive(false);
        m_WeaponPanel.SetActive(true);
    }

    //업그레이드 결과패널
    public void ActiveResult(bool active_)
    {
        m_UIUpgradeResultPanel.SetActive(active_);
    }
 
    public void HPUpgrade()
    {
        // The message comes from PointManagerScript's upgrade call; the labels are refreshed at
        // once so the new level shows before the result panel opens.
        m_UIUpgradeResultText.text = PointManagerScript.Instance.HpLevelUpgrade();
        LevelTextSet();
        ActiveResult(true);
    }
    public void SpeedUpgrade()
    {
        m_UIUpgradeResultText.text = PointManagerScript.Instance.SpeedLevelUpgrade();
        LevelTextSet();
        ActiveResult(true);
    }
    public void FireRateUpgrade()
    {
        m_UIUpgradeResultText.text = PointManagerScript.Instance.FireRateLevelUpgrade();
        LevelTextSet();
        ActiveResult(true);
    }
    public void BulletUpgrade()
    {
        m_UIUpgradeResultText.text = PointManagerScript.Instance.BulletLevelUpgrade();
        LevelTextSet();
        ActiveResult(true);
    }
    public void MineUpgrade()
    {
        m_UIUpgradeResultText.text = PointManagerScript.Instance.MineLevelUpgrade();
        LevelTextSet();
        ActiveResult(true);
    }
    public void GrenadeUpgrade()
    {
        m_UIUpgradeResultText.text = PointManagerScript.Instance.GrenadeLevelUpgrade();
        LevelTextSet();
        ActiveResult(true);
    }




    //로드된 레벨 변수 초기화
    public void OnLevelWasLoaded()
    {
        // Scene objects are replaced on load, so every cached reference is looked up again here.
        Init();
    }


    public void PauseButtonClick()
    {
        // timeScale 0 stops time-scaled movement and timers while the panel is open; ExitUpgrade
        // restores it to 1.
        Time.timeScale = 0;
        
        PointManagerScript.Instance.PointSum(); //기본 포인트에 얻은 포인트를 더해줌
        // Opens the upgrade panel on the character tab by hiding the weapon tab.
        m_UIUpgradePanel.SetActive(true);
        m_WeaponPanel.SetActive(false);
        m_CharacterPanel.SetActive(true);
    }
    //업그레이드 나가기
    public void ExitUpgrade()
    {
        PointManagerScript.Instance.SAVEData(); //플레이어의 데이터를 파일에 저장
        GameManagerScript.Instance.m_PlayerContorller.SetTableData(); //플레이어의 HP값 SET
        
        //오브젝트 풀에 존재하는 데이터들을 업그레이드 레벨에 맞는 데이터로 변경해준다.
        GameObject.Find("ObjectPools").transform.FindChild("BulletPool").GetComponent<BulletObjectPoolScript>().DataReset();
        // Each pool is found by child name under ObjectPools, and its DataReset walks every pooled
        // clone, active or not.
        GameObject.Find("ObjectPools").transform.FindChild("MinePool").GetComponent<MineExplosionPoolScript>().DataReset();
        GameObject.Find("ObjectPools").transform.FindChild("GrenadePool").GetComponent<GrenadeExplosionPoolScript>().DataReset();
        // The result panel is closed too, so it does not stay visible after the upgrade panel
        // hides.
        if (m_UIUpgradeResultPanel.activeInHierarchy)
        {
            m_UIUpgradeResultPanel.SetActive(false);
        }
        m_UIUpgradePanel.SetActive(false);
        // Time resumes last, after the data is saved and all pools are reloaded.
        Time.timeScale = 1;      
    }
    #region ADMOB

    public void LicenseButton()
    {

    }
    #endregion

    #region 버튼 이벤트
    #region 라이센스 뷰
    public void LicenseViewStart()
    {
        // The license view is a child of the setting panel, so it only appears while the setting
        // panel is active.
        m_LicensePanel.SetActive(true);
    }
    public void LicenseViewExit()
    {
        m_LicensePanel.SetActive(false);
    }
    #endregion

    #region 셋팅 뷰
    public void SettingViewStart()
    {
        m_SettingPanel.SetActive(true);
    }
    public void SettingViewExit()
    {
        m_SettingPanel.SetActive(false);
    }
    #endregion
    #endregion

    #region 광고 버튼 Flag
    public void ADViewButtonInteractable(bool value_)
    {
        // Looks the button up under the result panel on every call; m_UIGameResult must be set,
        // which only happens in the Play or Tutorial scene.
        m_UIGameResult.transform.FindChild("ButtonViewAd").gameObject.GetComponent<Button>().interactable = value_;
    }
    #endregion
}
