/*
 * Moves a thrown grenade along an arc during the physics step. It explodes five seconds after the
 * throw, or earlier on its first collision with an Enemy-tagged object. ThrowGrenade starts the
 * flight: it records the start and end points, turns the collider and physics back on, starts the
 * delayed-explosion coroutine and begins the button's cooldown. An explosion takes an effect from
 * the grenade explosion pool, places it under the grenade and deactivates the grenade one second
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GrenadeScript : MonoBehaviour
{ 
    public GameObject m_explosionEff;
    public UISkillButtonScript m_skillbutton;   
    private float m_delTime = 5f;
    private float m_MoveTimer;

    private float m_Speed = 10f;
    private float m_heightPower = 2f;
    private bool m_isFired;

    private Vector3 m_startPoint;
    private Vector3 m_endPoint;
    private Collider m_col;
    private Rigidbody m_rbody;
    private IEnumerator m_delayExplosion;


    void Awake()
    {
        m_col = GetComponent<Collider>();
        m_rbody = GetComponent<Rigidbody>();
        // An object named GrenadeButton must exist in the scene, or Find returns null and
        // GetComponent throws.
        m_skillbutton = GameObject.Find("GrenadeButton").GetComponent<UISkillButtonScript>();    
    }

    private void OnEnable()
    {
        Singleton<SoundManagerScript>.Instance.StartAudioPlay(Singleton<SoundManagerScript>.Instance.GrenadeThrow);
    }

    private void FixedUpdate()
    {
        if(m_isFired)
        {
            GrenadeMove();
        }
    }

    private void DisActive()
    {
        gameObject.SetActive(false);
    }

    public void ThrowGrenade(Vector3 _DestinationPoint)
    {
        m_isFired = true;
        m_MoveTimer = 0f;
        m_startPoint = transform.position;
        m_endPoint = _DestinationPoint;
        m_col.enabled = true;
        m_rbody.isKinematic = false;
        // The enumerator is stored so that a collision can stop this exact timer.
        m_delayExplosion = DeleyExplosion();
        StartCoroutine(m_delayExplosion);
        m_skillbutton.CoolTimeStart();
    }
    
    private void GrenadeMove()
    {
        float dist = Vector3.Distance(m_startPoint, m_endPoint);

        // Advances progress from 0 to 1, so the flight takes dist / m_Speed seconds whatever the
        // distance; at dist 20 and speed 10 it takes 2 seconds.
        m_MoveTimer += Time.deltaTime * m_Speed / dist;

        if (m_MoveTimer <= 1f)
        {
            var _pos = new Vector3();

            _pos.x = Mathf.Lerp(m_startPoint.x, m_endPoint.x, m_MoveTimer);
            // Height follows half a sine wave: 0 at both ends, with a peak of m_heightPower (2)
            // when progress is 0.5.
            _pos.y = Mathf.Sin(m_MoveTimer * 180 * Mathf.Deg2Rad) * m_heightPower;
            _pos.z = Mathf.Lerp(m_startPoint.z, m_endPoint.z, m_MoveTimer);

            m_rbody.position = _pos;
        }
    }
    IEnumerator DeleyExplosion()
    {
        yield return new WaitForSeconds(m_delTime);
        StartExplosionEff();
        yield return null;
    }
    IEnumerator Explosion()
    {
        StartExplosionEff();
        yield return null;

    }

    private void StartExplosionEff()
    {
        // Turning off the collider and making the body kinematic stops further hits and physics
        // movement before the effect plays.
        m_col.enabled = false;
        m_rbody.isKinematic = true; 
        m_explosionEff = GrenadeExplosionPoolScript.m_Current.GetObject();
        var _explosionPos = new Vector3(gameObject.transform.position.x, 0.1f, gameObject.transform.position.z);
        m_explosionEff.transform.position = _explosionPos;
        m_explosionEff.transform.rotation = Quaternion.identity;
        m_explosionEff.SetActive(true);
        Invoke("DisActive", 1.0f);
        
    }

    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("Enemy"))
        {   
            // Stopping the stored timer keeps the five-second explosion from running a second
            // time.
            StopCoroutine(m_delayExplosion);
            StartCoroutine(Explosion());
        }
    }

    IEnumerator FindTag()
    {
        yield return new WaitForSeconds(1.0f);
        m_skillbutton = GameObject.FindGameObjectWithTag("GrenadeButton").GetComponent<UISkillButtonScript>();
        yield return null;
    }
}
