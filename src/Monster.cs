/*
 * A CsvRow row for a monster with type, model, combat values, skill ids and sideways movement
 * settings; coded fields such as MonsterType, AwayType and ListenerId take the integer meanings
 * noted beside them.
 */
using UnityEngine;

public class Monster : CsvRow {
    public string Des { get; private set; } //怪物描述
    public int MonsterType { get; private set; } //怪物类型(1:地刺，2，陷阱，3猛兽)
    public int ModelId { get; private set; } //模型ID
    public int AwayType { get; private set; } //离开轮迹的事件类型（1:左右摆动，2：撞毁，3消失）    
    public int Hp { get; private set; } //生命值
    public int HitAtk { get; private set; } //撞击攻击
    public int Defend { get; private set; } //防御
    public int[] Skills { get; private set; } //技能
    public int HorMoveProb { get; private set; } //左右轮迹移动的概率
    public float HorMoveSpeed { get; private set; } //左右轮迹移动的速度
    public float HorMDTIme { get; private set; } //左右轮迹移动的等待时间
    public int MinX { get; private set; } //左右移动的最小x值(0.2~ 4.8)
    public int MaxX { get; private set; } //左右移动的最大x值
    public int ListenerId { get; private set; } //监听器Id(0,不用监听器)
}
