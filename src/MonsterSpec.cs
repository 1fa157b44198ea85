/*
 * Plain holder for one monster's scaled stats and type. MonsterObject fills it in its constructor
 * and SetMonsterBaseData, and HitMonster lowers HP directly; nothing here checks ranges, so HP can
 * go below zero.
 */
using UnityEngine;

public class MonsterSpec
{
    private int m_MaxHP;
    private int m_HP;
    private int m_HitAtk;
    private int m_Defend;
    private float m_AttackArg;
    private MosterType m_Type;

    /// <summary>
    /// 最大HP
    /// </summary>
    public int MaxHP
    {
        get { return m_MaxHP; }
        set { m_MaxHP = value; }
    }
    /// <summary>
    /// HP
    /// </summary>
    public int HP
    {
        get { return m_HP; }
        set { m_HP = value; }
    }
    /// <summary>
    /// 冲撞伤害
    /// </summary>
    public int HitAtk
    {
        get { return m_HitAtk; }
        set { m_HitAtk = value; }
    }

    public int Defend
    {
        get { return m_Defend; }
        set { m_Defend = value; }
    }
    /// <summary>
    /// 攻击系数
    /// </summary>
    public float AttackArg
    {
        get { return m_AttackArg; }
        set { m_AttackArg = value; }
    }

    /// <summary>
    /// npc类型
    /// </summary>
    public MosterType Type
    {
        get { return m_Type; }
        set { m_Type = value; }
    }

    

}
