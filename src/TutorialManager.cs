/*
 * Runs a scripted tutorial as a single coroutine that shows timed messages in a UI text panel,
 * waits for a first touch or mouse click, then twice asks EnemyInitManagerScript to spawn enemies
 * and waits until told they are cleared. Other code reports a clear through the EnemyClear setter
 * on the static m_Current instance. The panel is hidden during each fight and shown again
 * afterwards.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so it is available to other scripts before Start begins the tutorial.
    /// </summary>
    public static TutorialManager m_Current;

    private GameObject m_TutorialTextPanel;
    private Text m_TutorialText;
    private int m_touchCount;
    private bool m_enemyClear;
    private bool m_mouseClick;
    private float m_shortTime = 3f;
    private float m_longTime = 5f;

    void Awake()
    {
        m_Current = this;
        // Expects an object named UICanvas with a child TutorialTextPanel that has a child Text;
        // if any is missing, Awake throws.
        m_TutorialTextPanel = GameObject.Find("UICanvas").transform.FindChild("TutorialTextPanel").gameObject;
        m_TutorialText = m_TutorialTextPanel.transform.FindChild("Text").gameObject.GetComponent<Text>();
    }

	void Start ()
    {
        StartCoroutine(TutorialProcess());
	}

    IEnumerator TutorialProcess()
    {
        m_TutorialText.text = "환영합니다. SURVIVAL SOLIDER 튜토리얼 입니다.";
        yield return new WaitForSeconds(m_longTime);
        m_TutorialText.text = "바닥을 터치해서 이동할 수 있습니다.\n이동해보세요.";
        // Polls once per frame until a touch or left click is seen.
        while (m_touchCount == 0 && !m_mouseClick)
        {
            m_touchCount += Input.touchCount;
            m_mouseClick = Input.GetMouseButtonDown(0);

            // Breaking here skips the yield, so the tutorial moves on in the same frame as the
            // input.
            if (m_touchCount > 0 || m_mouseClick)
                break;

            yield return null;
        }

        yield return new WaitForSeconds(m_longTime);
        m_TutorialText.text = "잘하셨습니다!";
        yield return new WaitForSeconds(m_shortTime);
        m_TutorialText.text = "다음은 기본공격 입니다.";
        yield return new WaitForSeconds(m_shortTime);
        m_TutorialText.text = "적을 터치해서 기본공격을 할 수 있습니다.\n기본공격은 대상이 죽을때까지 자동으로 공격합니다.";
        yield return new WaitForSeconds(m_longTime);

        // The argument is passed unchanged to the spawner.
        EnemyInitManagerScript.m_Current.TutorialEnemySpawn(1);
        m_TutorialText.text = "느릿느릿 다가오는 좀비를 처치해보세요!";
        yield return new WaitForSeconds(m_shortTime);
        m_TutorialTextPanel.SetActive(false);
        // Ends only when another script sets EnemyClear to true; otherwise the tutorial waits
        // forever.
        while (!m_enemyClear)
            yield return null;
        m_TutorialTextPanel.SetActive(true);

        m_TutorialText.text = "잘하셨습니다!";
        yield return new WaitForSeconds(m_shortTime);
        m_TutorialText.text = "다음은 스킬공격 입니다.";
        yield return new WaitForSeconds(m_shortTime);
        m_TutorialText.text = "스킬버튼은 우측 하단에 위치하고 있으며\n스킬에는 지뢰와 수류탄이 있습니다.";
        yield return new WaitForSeconds(m_longTime);
        m_TutorialText.text = "지뢰는 스킬버튼을 터치하고 아무곳이나 한번더 터치하면\n플레이어가 바라보는 앞 방향에 지뢰를 설치합니다.";
        yield return new WaitForSeconds(m_longTime);
        m_TutorialText.text = "수류탄은 스킬버튼을 터치하고 목표지점을 터치하게되면\n해당방향으로 수류탄이 날아가게 됩니다.";
        yield return new WaitForSeconds(m_longTime);
        m_TutorialText.text = "스킬들은 기본공격에 비해 피해량이 높지만\n플레이어도 피해를 입을 수 있으니 주의하세요!";
        yield return new WaitForSeconds(m_longTime);

        // The flag is still true from the first fight, so without this reset the next wait would
        // end at once.
        m_enemyClear = false;
        EnemyInitManagerScript.m_Current.TutorialEnemySpawn(3);
        m_TutorialText.text = "스킬과 기본공격으로 좀비를 처치해보세요!";
        yield return new WaitForSeconds(m_shortTime);
        m_TutorialTextPanel.SetActive(false);
        while (!m_enemyClear)
            yield return null;
        m_TutorialTextPanel.SetActive(true);

        m_TutorialText.text = "잘하셨습니다!";
        yield return new WaitForSeconds(m_shortTime);
        m_TutorialText.text = "우측 상단에는 일시정지 버튼이 있습니다.\n일시정지 중에는 능력치를 업그레이드 할 수 있습니다.";
        yield return new WaitForSeconds(m_longTime);
        m_TutorialText.text = "튜토리얼을 마치겠습니다. 감사합니다.";
        // Shows the closing message for 3 + 2 = 5 seconds.
        yield return new WaitForSeconds(m_shortTime+2f);
        m_TutorialTextPanel.SetActive(false);
    }

    /// <summary>
    /// Write-only, so outside code can signal a clear but never read the flag.
    /// </summary>
    public bool EnemyClear
    {
        set
        {
            m_enemyClear = value;
        }
    }
}
