/*
 * Supplies reusable clones of m_Target. Awake sets the static m_Current and builds the pool.
 * GetObject returns the first inactive clone or, with m_UpStack, a newly added one. A second
 * InitPool call deactivates all clones, and ActiveObjectPool tells whether any clone is active.
 */
using UnityEngine;
using System.Collections.Generic;
public class GrenadePoolScript : MonoBehaviour , ObjectPoolScript
{

    #region 오브젝트 생성및 초기화
    public static GrenadePoolScript m_Current;
    public GameObject m_Target;
    private List<GameObject> m_PooledObjects;
    public int m_PoolAmount;
    public bool m_UpStack = true;
    void Awake()
    {
        m_Current = this;
        InitPool();
    }
    public void InitPool()
    {
        if (m_PooledObjects == null)
        {
            m_PooledObjects = new List<GameObject>();
            for (int i = 0; i < m_PoolAmount; i++)
            {
                GameObject obj = (GameObject)Instantiate(m_Target);
                obj.SetActive(false);
                m_PooledObjects.Add(obj);
            }
        }
        else
        {
            for (int i = 0; i < m_PooledObjects.Count; i++)
            {
                if (m_PooledObjects[i].activeInHierarchy)
                {
                    m_PooledObjects[i].SetActive(false);
                }
            }
        }
    }
    public GameObject GetObject()
    {
        //활성화된 오브젝트를 대기상태로 보낸다.
        for (int i = 0; i < m_PooledObjects.Count; i++)
        {
            // The scan runs front to back, so earlier clones are reused first and the search cost
            // grows with the pool size.
            if (!m_PooledObjects[i].activeInHierarchy)
            {
                return m_PooledObjects[i];
            }
        }
        //새로운 오브젝를 생성한다.
        if (m_UpStack)
        {
            GameObject obj = (GameObject)Instantiate(m_Target);
            obj.SetActive(false);
            m_PooledObjects.Add(obj);
            return obj;
        }
        // Reached only when every clone is busy and m_UpStack is false; callers must handle null.
        return null;
    }

    #endregion

    public bool ActiveObjectPool()
    {
        for (int i = 0; i < m_PooledObjects.Count; i++)
        {
            if (m_PooledObjects[i].activeInHierarchy)
            {
                return true;
            }
        }
        return false;
    }
}
