/*
 * Stores the skill number passed to SetSkill and logs it; nothing here reads the stored value.
 */
using UnityEngine;

public class SkillUseManagerScript : MonoBehaviour {

    int m_skillNum;

	void Start () {
        
	}
	
	void Update () {
	}

    public void SetSkill(int skillNum_)
    {
        m_skillNum = skillNum_;

        Debug.Log(m_skillNum);
    }
}
