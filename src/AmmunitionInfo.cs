/*
 * Holds an ammunition id and a weapon type; setting AmtId also fetches that id's AmmunitionData
 * row from the CSV table into the inherited ammunitionData field.
 */
using System;

public class AmmunitionInfo : ShootAmmunitionMono
{
    private int amtId;
    private WeaponType type;

    public int AmtId
    {
        get
        {
            return amtId;
        }
        set
        {
            amtId = value;
            ammunitionData = CsvTable<AmmunitionData>.GetRow(amtId);
        }
    }

    public WeaponType Type {
        get
        {
            return type;
        }
        set
        {
            type = value;
        }
    }
}
