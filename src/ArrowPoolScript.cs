/*
 * Keeps a list of inactive clones of m_Target so callers reuse them instead of instantiating each
 * time. Awake publishes the instance through the static m_Current and fills the pool. GetObject
 * hands out an inactive clone, which the caller then activates. Calling InitPool again takes every
 * clone back by deactivating it. ActiveObjectPool reports whether any clone is in use, and
 * DataReset asks each clone's MineExplosionScript to reload its table data.
 */
using UnityEngine;
using System.Collections.Generic;
public class ArrowPoolScript : MonoBehaviour , ObjectPoolScript
{
    /// <summary>
    /// Set in Awake, so when several instances exist, the last one to wake is the one reachable
    /// here.
    /// </summary>
    public static ArrowPoolScript m_Current;
    public GameObject m_Target;
    private List<GameObject> m_PooledObjects;
    //풀에 있오는 오브젝트의 개수
    public int m_PoolAmount =1;
    //초기 생성이후 추가 생성 유무.
    public bool m_Upstack;
    #region 오브젝트 풀링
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
        for (int i = 0; i < m_PooledObjects.Count; i++)
        {
            if (!m_PooledObjects[i].activeInHierarchy)
            {
                return m_PooledObjects[i];
            }
        }

        // With m_Upstack false and m_PoolAmount 1, a second request while the first clone is still
        // active returns null.
        if (m_Upstack)
        {
            GameObject obj = (GameObject)Instantiate(m_Target);
            obj.SetActive(false);
            m_PooledObjects.Add(obj);
            return obj;
        }
        return null;
    }
    #endregion


    public bool ActiveObjectPool()
    {
        for (int i = 0; i < m_PooledObjects.Count; i++)
        {
            if(m_PooledObjects[i].activeInHierarchy)
            {
                return true;
            }
        }
        return false;
    }

    public void DataReset()
    {
        for (int i = 0; i < m_PooledObjects.Count; i++)
        {
            m_PooledObjects[i].GetComponent<MineExplosionScript>().SetTableData();
        }
    }
}
