/*
 * Keeps a static list of table names and a method that touches the CsvTable of each row type one
 * after another. CsvToClass calls GetInstance on every generic table it names, in a fixed
 * sequence, so whatever that call does internally runs here at this point. Nothing in this class
 * reads AllCsvList, so keeping the name list and the call sequence in step is a manual job
 * whenever a row type is added or renamed.
 */
using UnityEngine;
using System.Collections.Generic;

public class CsvList {
	/// <summary>
	/// The entries are plain strings, so the compiler does not check them against class names and a
	/// renamed class keeps its old entry until edited. The list is public, static and mutable, so
	/// any code can change it at run time.
	/// </summary>
	public static List<string> AllCsvList = new List<string>(){"AmmunitionData", "Audio", "BillingCode", "BtnSE", "Buff", "BuffPropData", "Car", "CarShaderSet", "CgCameraAction", "CgMoveAction", "CSVCarType", "CSVProp", "CsvTask", "Effect", "Endless", "GKMsg", "Head", "Img", "Lang", "Lang_GK", "LaserUV", "Level", "Lottery", "MainConfig", "Model", "Monster", "Npc", "NpcBirthGroup", "PackPropData", "PeiJian", "PeiJianProperty", "Prop", "PropBirthGroup", "RaceAi", "RenameConfig", "ReviveGroup", "Road", "SignReward", "Skill", "Statistics", "StoreItem", "Story", "StoryAction", "StoryCg", "StoryUI", "Tech", "TechGirl", "TrialCar", "UnlockGirl", "Vip", "Wave", "WaveGroup", "WeaponData", "GiftPopData", "RaceEnemyData", "UnlimitEnemyData"};
	
	/// <summary>
	/// Each call is written out by hand because the generic argument must be a compile-time type.
	/// The returned instances are discarded, so these calls matter only for what GetInstance does
	/// inside, and a row type left out of this sequence is not touched here.
	/// </summary>
	public static void CsvToClass () {
		CsvTable<AmmunitionData>.GetInstance();
		CsvTable<Audio>.GetInstance();
		CsvTable<BillingCode>.GetInstance();
		CsvTable<BtnSE>.GetInstance();
		CsvTable<Buff>.GetInstance();
		CsvTable<BuffPropData>.GetInstance();
		CsvTable<Car>.GetInstance();
		CsvTable<CarShaderSet>.GetInstance();
		CsvTable<CSVCarType>.GetInstance();
		CsvTable<CSVProp>.GetInstance();
		CsvTable<CsvTask>.GetInstance();
		CsvTable<Effect>.GetInstance();
		CsvTable<Endless>.GetInstance();
		CsvTable<GKMsg>.GetInstance();
		CsvTable<Head>.GetInstance();
		CsvTable<Img>.GetInstance();
		CsvTable<Lang>.GetInstance();
		CsvTable<Lang_GK>.GetInstance();
		CsvTable<LaserUV>.GetInstance();
		CsvTable<Level>.GetInstance();
		CsvTable<Lottery>.GetInstance();
		CsvTable<MainConfig>.GetInstance();
		CsvTable<Model>.GetInstance();
		CsvTable<Monster>.GetInstance();
		CsvTable<Npc>.GetInstance();
		CsvTable<NpcBirthGroup>.GetInstance();
		CsvTable<PackPropData>.GetInstance();
		CsvTable<PeiJian>.GetInstance();
		CsvTable<PeiJianProperty>.GetInstance();
		CsvTable<Prop>.GetInstance();
		CsvTable<PropBirthGroup>.GetInstance();
		CsvTable<RaceAi>.GetInstance();
		CsvTable<RenameConfig>.GetInstance();
		CsvTable<ReviveGroup>.GetInstance();
		CsvTable<Road>.GetInstance();
		CsvTable<SignReward>.GetInstance();
		CsvTable<Skill>.GetInstance();
		CsvTable<Statistics>.GetInstance();
		CsvTable<StoreItem>.GetInstance();
		CsvTable<Story>.GetInstance();
		CsvTable<StoryAction>.GetInstance();
		CsvTable<StoryCg>.GetInstance();
		CsvTable<StoryUI>.GetInstance();
		CsvTable<Tech>.GetInstance();
		CsvTable<TechGirl>.GetInstance();
		CsvTable<TrialCar>.GetInstance();
		CsvTable<UnlockGirl>.GetInstance();
		CsvTable<Vip>.GetInstance();
		CsvTable<Wave>.GetInstance();
		CsvTable<WaveGroup>.GetInstance();
		CsvTable<WeaponData>.GetInstance();
		CsvTable<GiftPopData>.GetInstance();
		CsvTable<RaceEnemyData>.GetInstance();
		CsvTable<UnlimitEnemyData>.GetInstance();
	}
	
}
