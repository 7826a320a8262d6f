using UnityEngine;

public class UIArrowInitManager : MonoBehaviour {

    public static UIArrowInitManager m_Current;

    GameObject m_Arrow;

    void Awake () {
        m_Current = this;
    }

    public void TouchArrow(Vector3 _transform)
    {
        m_Arrow = ArrowPoolScript.m_Current.GetObject();

        _transform.y = 0.5f;
        m_Arrow.transform.position = _transform;
        
        if (!m_Arrow.activeInHierarchy)
        {
            m_Arrow.SetActive(true);
        }

        m_Arrow.GetComponent<UITouchArrowScirpt>().InitArrow();

    }
}
