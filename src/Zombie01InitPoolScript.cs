/*
 * Pools clones of the serialized m_Target. Awake only stores the instance in the static m_Current,
 * and the list stays null until InitPool runs, so InitPool must be called before GetObject or
 * ActiveObjectPool. Then GetObject lends the first inactive clone or adds one when m_UpStack is
 * set, and later InitPool calls deactivate every clone.
 */
using UnityEngine;
using System.Collections.Generic;
public class Zombie01InitPoolScript : MonoBehaviour , ObjectPoolScript
{

    public static Zombie01InitPoolScript m_Current;

    [SerializeField]
    GameObject m_Target;
    [SerializeField]
    bool m_UpStack;
    [SerializeField]
    int m_PoolAmount=20;
    private List<GameObject> m_PooledObjects;
    
    #region 초기화
    void Awake()
    {
        m_Current = this;
    }
    #endregion

    #region 오브젝트 풀링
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
        if (m_UpStack)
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


}
