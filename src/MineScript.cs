/*
 * Arms a mine by turning on its collider and physics and starting the mine button's cooldown. It
 * has no timer and explodes only when it collides with an Enemy-tagged collider. The explosion
 * places a pooled effect at ground level, and the mine deactivates itself one second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class MineScript : MonoBehaviour
{
    public GameObject m_MineExplosionEff;
    public UISkillButtonScript m_skillButton;
    private Collider m_col;
    private Rigidbody m_rbody;
    void Awake()
    {
        m_col = GetComponent<Collider>();
        m_rbody = GetComponent<Rigidbody>();
        m_skillButton = GameObject.Find("MineButton").GetComponent<UISkillButtonScript>();

    }

    public void ThrowMine()
    {
        m_col.enabled = true;
        m_rbody.isKinematic = false;
        m_skillButton.CoolTimeStart();
    }

    private void StartExplosionEff()
    {
        // Turning off the collider keeps a second collision from starting another explosion during
        // the one-second delay.
        m_col.enabled = false;
        m_rbody.isKinematic = true;
        m_MineExplosionEff = MineExplosionPoolScript.m_Current.GetObject();
        var _explosionPos = new Vector3(gameObject.transform.position.x, 0.1f, gameObject.transform.position.z);
        m_MineExplosionEff.transform.position = _explosionPos;
        m_MineExplosionEff.transform.rotation = Quaternion.identity;
        m_MineExplosionEff.SetActive(true);
        Invoke("DisActive", 1.0f);
    }

    private void DisActive()
    {
        gameObject.SetActive(false);
    }


    private void OnCollisionEnter(Collision other)
    {
        if (other.collider.CompareTag("Enemy"))
        {
            StartExplosionEff();
        }
    }
}
