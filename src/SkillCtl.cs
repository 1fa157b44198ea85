/*
 * Creates one MonsterSkill component for each distinct nonzero skill id in the template and
 * coordinates them. It forwards the HP ratio to every skill and keeps shared state. m_StopCount
 * and m_InOnlySelf decide CanAttack, and m_LockHorMove counts the skills that currently forbid
 * horizontal movement.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillCtl : MonoBehaviour
{
    private MonsterObject m_MonsterObject;

    private Dictionary<int, MonsterSkill> m_SkillDict;
    private int m_StopCount;
    private bool m_InOnlySelf;
    private int m_LockHorMove;

    public void Init(MonsterObject pMonsterObject)
    {
        m_SkillDict = new Dictionary<int, MonsterSkill>();
        m_MonsterObject = pMonsterObject;
        Monster temp = pMonsterObject.GetMonsterTemple();
        int[] skillIdArr = temp.Skills;
        int id = 0;
        for (int i = 0; i < skillIdArr.Length; i++)
        {
            id = skillIdArr[i];
            // Zero ids are empty slots, and repeated ids are skipped, so each skill runs once.
            if (id == 0 || m_SkillDict.ContainsKey(id))
            {
                continue;
            }
            MonsterSkill monsterSkill = gameObject.AddComponent<MonsterSkill>();
            monsterSkill.Init(pMonsterObject, this, id);
            m_SkillDict[id] = monsterSkill;
        }
    }

    public void LessHP(float pLessHP)
    {
        foreach (MonsterSkill item in m_SkillDict.Values)
        {
            item.LessHP(pLessHP);
        }
    }

    public bool CanAttack()
    {
        // Each skill in its stop time adds 1, so two overlapping stops block attacks until both
        // are removed.
        return m_StopCount <= 0 && !m_InOnlySelf;
    }

    public void EnterOnlySelf()
    {
        m_InOnlySelf = true;
        foreach (MonsterSkill item in m_SkillDict.Values)
        {
            item.StopAttack();
        }
    }

    public void LevelOnlySelf()
    {
        m_InOnlySelf = false;
    }

    public void AddStopTime(int pValue)
    {
        m_StopCount += pValue;
    }

    public void CloseSkill(int pSkillId)
    {
        MonsterSkill monsterSkill = null;
        if (!m_SkillDict.TryGetValue(pSkillId, out monsterSkill))
        {
            return;
        }
        // Removed before closing, so CloseAllSkill and LessHP no longer reach the replaced skill.
        m_SkillDict.Remove(pSkillId);
        monsterSkill.CloseSkill();
        
    }

    public void LockHorMove(int pValue)
    {
        m_LockHorMove += pValue;
        // With no lock (0), true is passed and horizontal movement is allowed; one locking skill
        // makes it 1, and false is passed.
        bool _lockHorMove = (m_LockHorMove <= 0);
        m_MonsterObject.SetLockHorMove(_lockHorMove);
    }

    public void CloseAllSkill()
    {
        foreach (MonsterSkill item in m_SkillDict.Values)
        {
            item.CloseSkill();
        }
    }
}
