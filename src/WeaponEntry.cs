/*
 * Shows the equipped weapon's icon, upgrade slots and attack stats. The static ReloadWeapon asks a
 * shared WeaponCompare whether the weapon changed. If it did, ReloadWeapon rebuilds the shared
 * WeaponNeed from the ammunition row, so every entry and GetWeaponAck read the same cached values.
 */
using UnityEngine;

public class WeaponEntry : MonoBehaviour {

	public class WeaponNeed
	{
		public int ack;
		public string img;
		public int slotCount;
		public float interval;
	}
	
	public UISprite icon;
	public GameObject[] slots;
	public WeaponIntro intro;

	/// <summary>
	/// 单发伤害
	/// </summary>
	private static float ack;

	private static WeaponCompare compare;
	public static WeaponNeed need { get; private set;}

	private static WeaponSpec w;

	void Awake(){
		foreach (var go in slots)
		{
			go.SetActive(false);
		}
		intro.Load();
	}

	void OnEnable(){
		ReloadWeapon();
		icon.spriteName = need.img;
		
		// Awake hid every slot, so only the first slotCount slots are shown; slotCount must not
		// exceed slots.Length.
		for (int i = 0; i< need.slotCount; i++)
		{
			slots[i].SetActive(true);
		}
		// Shots per second from the interval: 0.3 seconds gives floor(3.33), which is 3.
		int fps = Mathf.FloorToInt(1f / need.interval);
		intro.Show(need.ack,fps);
	}
	
	public static bool ReloadWeapon()
	{
		if (compare == null)
		{
			compare = new WeaponCompare();
		}
		bool isChange = compare.IsNeedReload(out w);
		if (isChange){
			if (need == null)
			{
				need = new WeaponNeed();
			}
		
			int ammuId = -1;
			var weapon = WeaponManager.Instance.GetWeaponInfo();
			ammuId = weapon.GetAmmunitionId();
			need.slotCount = weapon.GetUpgradeCount();
			var data =  CsvTable<AmmunitionData>.GetRow(ammuId);
			need.img = CsvTable<Img>.GetRow(data.Image).Name;
			need.ack = data.Damage;
			need.interval = data.Interval;
			ack = data.Damage;
		}

		return isChange;
	}

	public static int GetWeaponAck()
	{
		ReloadWeapon();
		return need.ack;
	}

	void OnClick(){
		intro.Flip();
	}
}
