/*
 * Load shows the part-slot panel only for an owned car and fills its four slots from the car row's
 * group for the current star. A group is four comma-separated part IDs, optionally followed by '#'
 * and a bonus list. A click opens a drop-source popup or a property popup, and equipping from the
 * latter takes the part from the bag and marks it equipped. With all slots equipped, the car
 * either jumps to its top star or enables refitting; a successful refit raises the star, applies
 * the bonus list and loads the next group. ReloadSlots sets the ids and extraPromote that these
 * paths read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

public class PeiJianPromote : MonoBehaviour
{
	/// <summary>
	/// 装备后弹出的加成文字，属性名显示为红色
	/// </summary>
	 const string PromoteFormat = "[ff0000]{0}[-]+{1}";

	public const int SlotCount = 4;
	public const char sp = ',';
	public PeiJianSlot[] slots;

	string cur;

	GameObject parent;
	PeiJianSave pjSave;
	OwnCar own;
	UIPJPropertyPopup propertyPopup;
	UIDropPopup dropPopup;
	int slotIndex;//current slot

	int[] ids;
	bool isCached;
	/// <summary>
	/// Count of groups in the car row. ReloadSlots clamps the star to maxStar - 1 when it picks a
	/// group, so a car at maxStar keeps showing the last group.
	/// </summary>
	int maxStar;
	string extraPromote;

	public event Action equiped;
	public event Action<bool> enableGaiZao;
	public event Action max;

	/// <summary>
	/// False for a car that is not owned. Otherwise it is true only when every entry of own.pjs is
	/// equipped, and it stops at the first one that is not; an empty pjs array counts as full.
	/// </summary>
	public bool isSlotsFull {
		get {
			bool isFull = true;
			if (!own.status) {
				Debug.Log ("未购买该车，配件槽信息获得失败!");
				return false;
			}
			for (int i = 0; i < own.pjs.Length; i++) {
				isFull &= own.pjs [i].Equiped;
				if (!isFull) {
					break;
				}
			}
			return isFull;
		}
	}

	public bool isVisible {
		get {
			return parent.activeSelf;
		}
		set {
			parent.SetActive (value);
		}
	}

	public EquipEffect equipE;
	public IntervalPlayAnim playGZ;

	public class GroupChoose
	{
		public int carID;
		public int star;

		/// <summary>
		/// Always stores the pair and returns true only when it differs from the stored one. Both
		/// fields start at 0, so car 0 at star 0 on the first call returns false.
		/// </summary>
		public bool SaveWhenDiff (int id, int star)
		{
			bool isSame = carID == id && this.star == star;
			carID = id;
			this.star = star;
			return !isSame;
		}
	}

	public class Improve
	{
		public string head;
		public bool isPercent;
		public int rule;
		public PJChildProperty property;

		public Improve ()
		{
			property = new PJChildProperty ();
		}

		public string GetBody ()
		{
			// Rule 1 gives '+' and any other rule gives '-'. For example, rule 1 with isPercent
			// false and a value of 5 yields "+[ff0000]5[-]", which shows the number in red NGUI
			// color markup.
			char sign = rule == 1 ? '+' : '-';
			float value = property.values [0];
			string text = isPercent ? UIGlobal.ToPercent (value) : value.ToString ();
			return string.Format ("{0}[ff0000]{1}[-]", sign, text);
		}
	}

	GroupChoose choose;

	/// <summary>
	/// Load is the only caller, so OnGaiZaoSuccess and the public Reflesh need an earlier Load to
	/// set choose, ids and own.
	/// </summary>
	void Cached ()
	{
		if (!isCached) {
			isCached = true;
			parent = this.gameObject;
			choose = new GroupChoose ();
			ids = new int[SlotCount];
			for (int i = 0; i < slots.Length; i++) {
				slots [i].Init (i, OnClickSlot);
			}
		}
	}

	/// <summary>
	/// The order matters here. GetExtraImprove reads extraPromote from the group just completed;
	/// only after that does ReloadSlots, with isUpgrade true, switch to the next star's group and
	/// reinitialise the car's parts. Raising the star first also makes the cached car/star pair
	/// differ, so the slots really do reload.
	/// </summary>
	public void OnGaiZaoSuccess ()
	{
		if (playGZ != null) {
			playGZ.Stop ();
		}
		own.star++;
        GameAnalyzeLM.Instance.SetUserCarStarLevelCount(own.id, own.star);
        UIGaizaoSuccessPopup popup = UIManager.GetUI<UIGaizaoSuccessPopup> (true);
		popup.Show (CarShop.commonData, GetExtraImprove ());
		ReloadSlots (own.id, true);
	}

	/// <summary>
	/// Turns extraPromote into display rows and adds each positive value to own.improves, either
	/// summing onto the entry for that ID or creating a new one; returns null when there is no
	/// bonus list. For "3:0.5,7:2" it returns the rows +0.5 and +2. Zero or negative values still
	/// get a row, and a repeated ID keeps only its last value for display. Pairs without exactly
	/// one ':' are skipped, and fields that fail to parse become 0.
	/// </summary>
	ShuXing[] GetExtraImprove ()
	{
		ShuXing[] datas = null;
		if (!string.IsNullOrEmpty (extraPromote)) {
			var table = CsvTable<PeiJianProperty>.GetTable ();
			Dictionary<int, float> dic = new Dictionary<int, float> (SlotCount);
			string[] pairs = extraPromote.Split (sp);
			foreach (string s in pairs) {
				string[] pair = s.Split (':');
				if (pair.Length == 2) {
					int pjID;
					int.TryParse (pair [0], out pjID);
					float value;
					float.TryParse (pair [1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value);
					dic [pjID] = value;
					//如果加成>0
					if (value > 0) {
						string pjIDStr = pjID.ToString ();
						//如果已经拥有该属性的加成
						if (own.improves.ContainsKey (pjIDStr)) {
							own.improves [pjIDStr].values [0] += value;
						} else {
							PJChildProperty child = new PJChildProperty ();
							child.pID = pjID;
							child.values = new float[2];
							child.values [0] = value;
							own.improves.Add (pjIDStr, child);
						}
					}
				}
			}

			datas = new ShuXing[dic.Count];
			int j = 0; 
			foreach (KeyValuePair<int, float> kv in dic) {
				datas [j] = new ShuXing () {
					head = table [kv.Key].Intro,
						body = string.Format ("+{0}", kv.Value),
				};
				j++;
			}
		}
		return datas;
	}

	/// <summary>
	/// Picks the popup from the slot's state. For a part that is not owned, it shows where the part
	/// drops; otherwise it shows the part's properties and passes whether the part is equipped.
	/// slotIndex is kept so the later equip callback acts on this slot.
	/// </summary>
	void OnClickSlot (int index)
	{
        slotIndex = index;
		int id = ids [index];
		EquipState state = slots [index].state;
		PeiJian data = CsvTable<PeiJian>.GetRow (id);
		PJIcon icon = slots [index].icon;
		switch (state) {
		case EquipState.None:
			if (dropPopup == null) {
				dropPopup = UIManager.GetUI<UIDropPopup> (true);
			}
			dropPopup.Show (icon, data.Name, data.Drop, data.Des);
			break;
		case EquipState.HintEquip:
			ShowPropertyPopup (id, icon, false);
			break;
		case EquipState.Equiped:
			ShowPropertyPopup (id, icon, true);
			break;
		}
	}

	void ShowPropertyPopup (int id, PJIcon icon, bool isEquiped)
	{
		if (propertyPopup == null) {
			propertyPopup = UIManager.GetUI<UIPJPropertyPopup> (true);
			propertyPopup.equiped += PropertyPopup_equiped;
		}
		propertyPopup.Show (id, icon, isEquiped);
	}

	/// <summary>
	/// Does nothing unless the part is in the bag. Otherwise one is taken out, the car and the slot
	/// are marked equipped, and one floating text is played at the slot's icon border for each
	/// property of the part.
	/// </summary>
	void PropertyPopup_equiped ()
	{
		int id = ids [slotIndex];
		bool isHave = pjSave.IsOwn (id);

		if (isHave) {
			pjSave.OutBag (id, 1);
			own.EquipPJ (slotIndex);
			slots [slotIndex].Equip (EquipState.Equiped);
			PJChildProperty[] property = PjPropertyAnalysis.Get (id);
			var table = CsvTable<PeiJianProperty>.GetTable ();
			for (int i = 0; i < property.Length; i++) {
				int speID = property [i].pID;
				string value = string.Format (PromoteFormat, table [speID].Intro, property [i].values [0]);
				equipE.Play (slots [slotIndex].icon.border, Vector3.zero, value);
			}

			EventManager.TriggerEvent (EventKey.RefleshMiniBoard, false);
			if (equiped != null) {
				equiped ();
			}

			// With all slots equipped below the top star, a car at maxStar - 1 goes straight to
			// maxStar without a refit, and GroupChoose is updated so the next reload at that star
			// is skipped. Lower stars enable the refit button and its animation instead. With 3
			// groups, star 2 becomes 3, while stars 0 and 1 enable refitting.
			if (isSlotsFull & own.star < maxStar) {
                if (own.star == maxStar - 1) {
					own.star = maxStar;
					choose.SaveWhenDiff (own.id, maxStar);
					if (max != null) {
						max ();
					}
				} else {
					if (enableGaiZao != null) {
						enableGaiZao (true);
					}
					if (playGZ != null) {
						playGZ.Play (true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Hides the panel and stops when own.status is false. Otherwise it reloads the slots and,
	/// below the top star, plays the refit animation only when all slots are equipped.
	/// </summary>
	public void Load (int carID, OwnCar own)
	{
        bool isShow = true;

        Cached ();
		this.own = own;
		bool isvis = own.status == isShow;
		isVisible = isvis;

		if (!isvis) {
			return;
		}

		ReloadSlots (carID);
		if (playGZ != null) {
			if (own.star < maxStar) {
				playGZ.Play (isSlotsFull);				
			}
		}
	}
		
	/// <summary>
	/// Skips everything when the car and star match the last call. Otherwise it picks the group for
	/// the clamped star (with 3 groups, star 5 uses groups[2]) and refreshes the slots; isUpgrade
	/// forces the car's parts to be reinitialised from the new ids.
	/// </summary>
	void ReloadSlots (int carID, bool isUpgrade = false)
	{
		
		Car row = CsvTable<Car>.GetRow (carID);
		string[] groups = row.PeiJianGroups;
		int star = own.star;
		if (choose.SaveWhenDiff (carID, star)) {
			maxStar = groups.Length;
			star = Mathf.Clamp (star, 0, maxStar - 1);
			string group = groups [star];
			GetPJs (group, ref ids);
            Reflesh (isUpgrade);
		}
	}
		
	/// <summary>
	/// Gives each slot one of three states: equipped, owned but not equipped (HintEquip), or not
	/// owned (None). own.InitPJs runs at most once per call, when isUpgrade is set or a part entry
	/// is null, and isUpgrade is then cleared.
	/// </summary>
	void Reflesh (bool isUpgrade)
	{
		for (int i = 0; i < ids.Length; i++) {
			if (isUpgrade || own.pjs [i] == null) {
				isUpgrade = false;
				own.InitPJs (ids);
			}
			int id = own.pjs [i].id;
			bool isEquiped = own.pjs [i].Equiped;
			if (pjSave == null) {
				pjSave = Save.GetPeiJianData ();
			}
			bool isHave = pjSave.IsOwn (id);
			EquipState state = isEquiped ? EquipState.Equiped : (isHave ? EquipState.HintEquip : EquipState.None);
			slots [i].Set (id, state);
		}
	}

	public void Reflesh (params object [] args)
	{
		Reflesh (false);
	}

	/// <summary>
	/// Splits a group on '#' into part IDs and the bonus list. For example, "11,12,13,14#11:5"
	/// fills ids with 11 to 14 and sets extraPromote to "11:5". Only pjIDs.Length entries are
	/// parsed, and an entry that fails to parse is set to 0 and logged.
	/// </summary>
	void GetPJs (string group, ref int[] pjIDs)
	{
		string[] s = group.Split ('#');
		string[] ss = s [0].Split (sp);
		if (s.Length > 1) {
			extraPromote = s [1];
		} else {
			extraPromote = null;
		}

		int len = ss.Length;
		if (len != SlotCount) {
			Debug.LogError ("配件组小于配件槽数量: " + group);
		}
		for (int i = 0; i < pjIDs.Length; i++) {
			if (!int.TryParse (ss [i], out pjIDs [i])) {
				Debug.LogError ("配件组解析错误: " + group);
			}
		}
	}

	/// <summary>
	/// Static, so the flag outlives the disable of this panel. It is set when the drop popup was
	/// open at the moment the panel was disabled.
	/// </summary>
	public static bool isShowDrop = false;

	void OnDisable ()
	{
		if (dropPopup != null) {
			isShowDrop = dropPopup.InShowing ();
			if (isShowDrop) {
				PopupControl.instance.PopOut (dropPopup);
			}
		}
	}

	/// <summary>
	/// Reopens the drop popup for the last clicked slot if that popup was open when the panel was
	/// disabled and the slot still holds no owned part.
	/// </summary>
	void OnEnable ()
	{
		if (isShowDrop) {
			isShowDrop = false;
			if (slots [slotIndex].state == EquipState.None) {
				OnClickSlot (slotIndex);
			}
		}
	}
}




/// <summary>
/// Shows one part slot's icon and state sprites, and forwards clicks together with the slot's
/// index.
/// </summary>
public class PeiJianSlot : MonoBehaviour
{
	public PJIcon icon;
	public UISprite imgEquip, plus;

	public int index { get; private set; }

	public EquipState state { get; private set; }

	static Color black = new Color (0, 0, 0.01F, 0.5F);

	public void Init (int index, Action<int> click)
	{
		this.index = index;
		UIEventListener.Get (gameObject).onClick += (obj) => {
			click (this.index);
		};
		// statuses is static and is filled by the first Init of any slot. Equip indexes it by the
		// integer value of EquipState, so the array order must match that enum's values.
		if (statuses == null) {
			statuses = new Status[3];
			statuses [0] = new Status () {
				equipStatus = "WuZhuangBei",
				plus = "Jia",
				isPlusVisible = true
			};
			statuses [1] = new Status () {
				equipStatus = "WeiZhuangBei",
				isPlusVisible = true
			};
			statuses [2] = new Status ();
		}
	}

	public void Set (int id, EquipState state)
	{
		icon.SetIcon (id, 100);
		Equip (state);
	}

	public void Equip (EquipState state)
	{
		// The icon's content is shown only for an equipped part.
		bool isEquiped = state == EquipState.Equiped;
		icon.content.cachedGameObject.SetActive (isEquiped);
		this.state = state;
		Set (statuses [(int)state]);
	}

	public class Status
	{
		public string equipStatus;
		public string plus = "JiaLv";
		public bool isPlusVisible;
		public bool isStatusVisible = true;
	}

	static Status[] statuses;

	void Set (Status s)
	{
		imgEquip.spriteName = s.equipStatus;
		imgEquip.cachedGameObject.SetActive (s.isStatusVisible);
		plus.spriteName = s.plus;
		plus.cachedGameObject.SetActive (s.isPlusVisible);
	}
}
