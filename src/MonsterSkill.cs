/*
 * Runs one skill of a monster as a coroutine. It activates once, when the HP ratio falls to the
 * skill's ActHP, then loops: it waits AtkDis seconds, tries to attack, fires for AtkTime, and
 * holds a stop time for StopTime, during which SkillCtl blocks every skill. Each lock it raises on
 * SkillCtl is lowered again by StopAttack or RemoveStopTime. CloseSkill ends the loop and releases
 * whatever it holds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MonsterSkill : MonoBehaviour
{
    private SkillCtl m_SkillCtl;
    private MonsterObject m_MonsterObject;
    private Skill m_Skill;
    private int m_CurCount;
    private bool m_InActive;
    private bool m_Attacking;
    private bool m_InRun = true;
    private bool m_InStopTime;

    public void Init(MonsterObject pMonsterObject, SkillCtl pSkillCtl, int pSkillId)
    {
        m_MonsterObject = pMonsterObject;
        m_SkillCtl = pSkillCtl;
        m_Skill = CsvTable<Skill>.GetRow(pSkillId);
    }

    public void CloseSkill()
    {
        m_InRun = false;
        StopCoroutine("TryAttack");
        StopAttack();
        if (m_InStopTime)
        {
            RemoveStopTime();
        }
    }

    public void LessHP(float pLessHP)
    {
        if (m_InActive)
        {
            return;
        }
        // Activates once the ratio is at or below ActHP; with ActHP 0.5, this happens at half HP.
        // A nonzero Replace closes and removes the skill with that id.
        if (pLessHP <= m_Skill.ActHP)
        {
            m_InActive = true;
            m_InRun = true;
            if (m_Skill.Replace != 0)
            {
                m_SkillCtl.CloseSkill(m_Skill.Replace);
            }
            StartCoroutine("TryAttack");
        }
    }

    private bool DoAttack()
    {
        if (!m_SkillCtl.CanAttack())
        {
            return false;
        }
        
        // Attacks only when the ActProb roll out of 100 succeeds; otherwise the loop waits AtkDis
        // again.
        if (!ToolMath.InProb(m_Skill.ActProb, 100))
        {
            return false;
        }
        m_Attacking = true;
        
        if (m_Skill.Onlyself)
        {
            m_SkillCtl.EnterOnlySelf();
        }
        if (!m_Skill.CanHorMove)
        {
            m_SkillCtl.LockHorMove(1);
        }
        m_CurCount++;
        m_MonsterObject.DoAttack(m_Skill.WeaponId);
        return true;
    }

    public void StopAttack()
    {
        if (!m_Attacking)
        {
            return;
        }
        m_Attacking = false;
        m_MonsterObject.StopAttack(m_Skill.WeaponId);
        // A positive AtkCount limits the number of attacks: with 3, the loop ends after the third
        // stop. Zero or less means unlimited.
        if (m_Skill.AtkCount > 0 && m_CurCount >= m_Skill.AtkCount)
        {
            m_InRun = false;
        }
        if (m_Skill.Onlyself)
        {
            m_SkillCtl.LevelOnlySelf();
        }
        if (!m_Skill.CanHorMove)
        {
            m_SkillCtl.LockHorMove(-1);
        }
    }

    private void AddStopTime()
    {
        m_InStopTime = true;
        m_SkillCtl.AddStopTime(1);
    }

    private void RemoveStopTime()
    {
        m_InStopTime = false;
        m_SkillCtl.AddStopTime(-1);
    }

    private IEnumerator TryAttack()
    {
        while (m_InRun)
        {
            // m_InRun is checked again only after a full wait cycle, and a global pause skips the
            // attack but keeps the loop running.
            yield return new WaitForSeconds(m_Skill.AtkDis);
            if (!MonsterMgr.Instance.IsPause() && DoAttack())
            {
                yield return new WaitForSeconds(m_Skill.AtkTime);
                StopAttack();
                AddStopTime();
                yield return new WaitForSeconds(m_Skill.StopTime);
                RemoveStopTime();
            }
        }
    }
}
