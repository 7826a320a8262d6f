/*
 * Fires a bullet forward at a fixed speed whenever it is enabled. It damages the first non-trigger
 * Enemy it touches, and it deactivates on any non-trigger hit or after three seconds.
 */
using UnityEngine;

public class bulletScript : MonoBehaviour
{
    public int m_id;
    private int m_Damage;
    private float m_Speed = 15.0f;

    private Rigidbody m_rbody;
    private EnemyScript m_enemy;

    private void Awake()
    {
        m_rbody = GetComponent<Rigidbody>();
        SetTableData();
    }

   
    private void DisActive()
    {
        gameObject.SetActive(false);
    }

    private void OnEnable()
    {  
        Singleton<SoundManagerScript>.Instance.StartAudioPlay(Singleton<SoundManagerScript>.Instance.PlayerShot);
        m_rbody.velocity = transform.forward * m_Speed;
        Invoke("DisActive", 3.0f);
    }

    private void OnDisable()
    {
        // Cancels the pending three-second timer so that it cannot deactivate the bullet during a
        // later activation.
        if(IsInvoking("DisActive"))
        {
            CancelInvoke("DisActive");
        }
    }

    public int GetBulletDamage()
    {
        return m_Damage;
    }

    private void OnTriggerEnter(Collider other)
    {   
        // Trigger colliders are ignored, so the bullet keeps flying through them.
        if(other.isTrigger)
        {
            return;
        }

        if(other.CompareTag("Enemy") && !other.isTrigger)
        {
            m_enemy = other.GetComponent<EnemyScript>();
            m_enemy.TakeDamage(m_Damage);
        }
        gameObject.SetActive(false);
    }

   public void SetTableData()
    {
        // Damage is the base plus the per-upgrade bonus times the level, for example 10 + 2 × 3 =
        // 16. Awake computes it only once, so a level change needs another call.
        m_Damage = Singleton<PointManagerScript>.Instance.WeaponData.m_BulletDamage + Singleton<PointManagerScript>.Instance.WeaponData.m_BulletPerUpgrade * Singleton<PointManagerScript>.Instance.PlayerData.m_BulletLevel;
    }
}
