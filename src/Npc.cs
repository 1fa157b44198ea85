/*
 * A CsvRow row for an NPC: model id, name, type, integer speed, acceleration, corner speed and
 * combat stats, an AIType array, a birth music id, a Massage string, a scene head string and a UI
 * head id.
 */
using UnityEngine;

public class Npc : CsvRow {
    public int ModelID { get; private set; }
    public string Name { get; private set; }     
    public int Type { get; private set; }
    public int MaxSpeed { get; private set; }
    public int Acc { get; private set; }
    public int CornerSpeed { get; private set; }
    public int ATK { get; private set; }
    public int DEF { get; private set; }
    public int HP { get; private set; }
    public int[] AIType { get; private set; }
    public int BirthMusic { get; private set; }
    public string Massage { get; private set; }
    public string SceneHead { get; private set; }
    public int UIHeadID { get; private set; }
}
