/*
 * Holds the values of one ammunition row from the AmmunitionData CSV table. The constructor copies
 * them into fields once, and the getters then read them back. Subclasses pass the same id to this
 * constructor and may read more columns from the same row.
 */
using UnityEngine;

public abstract class AmmunitionSpec{
	private int modelId;
	private int displayModId;

	private int weaponFxId;
	private int fireFxId;
	private int[] fireFxPoint;
	private int hitFxId;

	private float distance;
	private int damage;
	private float interval;
	private SpecialType special;
	private int specialNameId;
	private int specialDesId;
	private int[] firePointId;
	private int Location;
	
	/// <summary>
	/// Every GetRow call uses the same id, so all fields come from one row. The row is looked up
	/// again for each column rather than once.
	/// </summary>
	public AmmunitionSpec(int ammunitionId)
	{
		modelId = CsvTable<AmmunitionData>.GetRow(ammunitionId).ModelId;
		displayModId = CsvTable<AmmunitionData>.GetRow(ammunitionId).DisplayId;
		weaponFxId = CsvTable<AmmunitionData>.GetRow(ammunitionId).WeaponFxId;
		hitFxId = CsvTable<AmmunitionData>.GetRow(ammunitionId).HitFxId;
		
		distance = CsvTable<AmmunitionData>.GetRow(ammunitionId).Distance;
		damage = CsvTable<AmmunitionData>.GetRow(ammunitionId).Damage;
		interval = CsvTable<AmmunitionData>.GetRow(ammunitionId).Interval;
		
		// The Special column is cast straight to SpecialType. A number with no matching enum
		// member still casts without error and is kept as that raw value.
		special = (SpecialType)CsvTable<AmmunitionData>.GetRow(ammunitionId).Special;
		specialNameId = CsvTable<AmmunitionData>.GetRow(ammunitionId).SpecialNameId;
		specialDesId = CsvTable<AmmunitionData>.GetRow(ammunitionId).SpecialDesId;
		firePointId = CsvTable<AmmunitionData>.GetRow(ammunitionId).FirePointId;
		Location = CsvTable<AmmunitionData>.GetRow(ammunitionId).Location;
	}
	
	public int GetModelId()
	{
		return modelId;
	}
	
	public int GetDisplayModId()
	{
		return displayModId;
	}
	
	public int GetWeaponFxId()
	{
		return weaponFxId;
	}
	
	public int GetFireFxId()
	{
		return fireFxId;
	}
	
	public int[] GetFireFxPoint()
	{
		return fireFxPoint;
	}
	
	public int GetHitFxId()
	{
		return hitFxId;
	}
	
	public float GetDistance()
	{
		return distance;
	}
	
	public float GetInterval()
	{
		return interval;
	}
	
	public int GetDamage()
	{
		return damage;
	}
	
	public SpecialType GetSpecial()
	{
		return special;
	}
	
	public int GetSpecialNameId()
	{
		return specialNameId;
	}
	
	public int GetSpecialDesId()
	{
		return specialDesId;
	}
	
	/// <summary>
	/// Returns the stored array itself, so a caller that writes into it changes this spec's fire
	/// point ids.
	/// </summary>
	public int[] GetFirePointId()
	{
		return firePointId;
	}

	public int GetLocation()
	{
		return Location;
	}


}
