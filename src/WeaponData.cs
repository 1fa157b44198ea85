/*
 * Row of the WeaponData table. Star and UpgradeCost are kept as raw text, and Unlock is read as
 * true for T-prefixed text or 1. BeiZhu is an int, so non-numeric text in that column becomes 0.
 */
using System.Xml.Serialization;

// Table : WeaponData
public class WeaponData : CsvRow
{
	public WeaponData()
		: base()
	{
	}

	public int WeaponId { get; private set; }
	public int NameId { get; private set; }
	public int Level { get; private set; }
	public int ModelId { get; private set; }
	public int AmmunitionId { get; private set; }
	public int TransAmmunition { get; private set; }
	public int Type { get; private set; }
	public int ClassId { get; private set; }
	public int DesId { get; private set; }
	public bool Unlock { get; private set; }
	public string Star { get; private set; }
	public int UnlcokCondition { get; private set; }
	public int UpgradeMod { get; private set; }
	public int UpgradeSpec { get; private set; }
	public string UpgradeCost { get; private set; }
	public int BeiZhu { get; private set; }

}
