/*
 * Places a pooled arrow at a touched position at a fixed height of 0.5, then activates and
 * initializes it. m_Current holds the last instance to wake.
 */
using UnityEngine;

public class UIArrowInitManager : MonoBehaviour {

    public static UIArrowInitManager m_Current;

    GameObject m_Arrow;

    void Awake () {
        m_Current = this;
    }

    public void TouchArrow(Vector3 _position)
    {
        m_Arrow = ArrowPoolScript.m_Current.GetObject();

        _position.y = 0.5f;
        m_Arrow.transform.position = _position;
        
        if (!m_Arrow.activeInHierarchy)
        {
            m_Arrow.SetActive(true);
        }

        m_Arrow.GetComponent<UITouchArrowScirpt>().InitArrow();

    }
}
