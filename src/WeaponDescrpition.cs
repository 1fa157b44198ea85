/*
 * Fills the weapon detail panel for the weapon picked on the weapon screen and handles its
 * upgrades. OnLoad registers for Rechange, and each event records WeaponId and redraws labels,
 * bars and buttons from the saved level. An upgrade spends currency, raises the saved level,
 * redraws the panel and posts Upgrade with the id and the new level. RefreshButton sets m_Upgrade
 * and m_weaponSpec, which gate and price the next upgrade.
 */
using UnityEngine;
using Assets.Scripts.GiftBagPopObject;

public class WeaponDescrpition : UIWeaponEvent {
	public UILabel LevLabel;
	public UILabel AttackLabel;
	public UILabel ShootLabel;
	public UILabel AmmunitionLevLabel;
	public UILabel WeaponLev;

	public GameObject[] ActiveStatus;//0没激活，1已激活
	public UIProgressBar AttackProgressBar;
	public UIProgressBar ShootProgressBar;
	
	public GameObject UpgradeButton;
	public GameObject UnlockButton;
	public UILabel UpgradeLabel;
	public UISprite costTypeSprite;

	private int WeaponId;
	private WeaponType m_WeaponType;
	private bool m_Upgrade = false;
	//获取当前强化所需金币
	private WeaponSpec m_weaponSpec; 

	private UIButton m_OneKeyMax;
	private static WeaponDescrpition m_Instance;

	GiftBagPopObject m_GiftBagPopObject;

	/// <summary>
	/// Looks up the scene's instance lazily. If none exists, it creates a new object with the
	/// component and calls Init, but adds no handlers.
	/// </summary>
	public static WeaponDescrpition instance
	{
		get
		{
			if(m_Instance == null)
			{
				m_Instance = FindObjectOfType(typeof (WeaponDescrpition)) as WeaponDescrpition; 
				if(m_Instance == null)
				{
					m_Instance = new GameObject("Singleton of " + typeof (WeaponDescrpition).ToString(), typeof (WeaponDescrpition)).GetComponent<WeaponDescrpition>();
					m_Instance.Init();
				}
			}
			return m_Instance;
		}
	}

	void Awake(){
		// Seeds the spec with weapon 1001 at level 1, so m_weaponSpec has a value before the first
		// RechangeWeapon.
		m_weaponSpec = WeaponManager.Instance.GetWeaponSpecDict()[1001][1];
		if(m_GiftBagPopObject == null)
		{
			m_GiftBagPopObject = WeaponSelect.instance.GiftBagPopObject;
		}
		m_OneKeyMax = transform.Find("OneKeyMax").GetComponent<UIButton>();
		EventDelegate.Add(m_OneKeyMax.onClick,ShowOneKeyMax);
	}
	
	/// <summary>
	/// Must run before a Rechange event is posted if the panel is to follow the selection.
	/// </summary>
	public void OnLoad(){
		Init ();
		AddEventHandler("Rechange", RechangeWeapon);
		SetButtonEvent();
	}

	private void SetButtonEvent(){
		UIEventListener.Get (UpgradeButton).onClick = UpgradeCurrentWeapon;
	}

	public void ShowOneKeyMax()
	{
		Debug.Log("ShowOneKeyMax : " + m_GiftBagPopObject.GiftBagID);
		UIManager.GetUI<UISinglePopupDetail>().TriggerPopUIName = "UIWeapon";
		UIManager.GetUI<UISinglePopupDetail>().Show(m_GiftBagPopObject.GiftBagID);
	}
	
	/// <summary>
	/// Args[0] is the weapon id, and that id must already have an entry in the save data.
	/// </summary>
	public override void RechangeWeapon(object sender, EventArgsData e){
		WeaponId = (int)e.Args [0];
		int lev = Save.GetWeaponSaveData().WeaponUserDataDict[WeaponId.ToString()].Lev;
		m_WeaponType = WeaponManager.Instance.GetCurrentType (WeaponId);
		ShowCurrentWeaponDescription (WeaponId, lev, m_WeaponType);
		RefreshButton (WeaponId, lev);
	}

	/// <summary>
	/// Chooses the unlock hint from the car grade the weapon needs. Any other grade gives an empty
	/// string.
	/// </summary>
	private string UnlockTips(){
		CarLevel carlevel = Save.GetWeaponSaveData().GetWeaponToCarLev(WeaponId);
		switch (carlevel) {
		case CarLevel.B:
			return "[FFA500]拥有任意B级车辆后解锁[-]";
			break;
		case CarLevel.A:
			return "[FFA500]拥有任意A级车辆后解锁[-]";
			break;
		case CarLevel.S:
			return "[FFA500]拥有任意S级车辆后解锁[-]";
			break;
		case CarLevel.VIP:
			return "[FFA500]拥有任意SS级车辆后解锁[-]";
			break;
		}
		return string.Empty;
	}

	/// <summary>
	/// A one-time grant guarded by a PlayerPrefs flag. It shows and adds the current spec's cost in
	/// that spec's currency, then sets the flag to 1 so later calls return at once.
	/// </summary>
	public void FreeToPlayerUpgradeWeapon()
	{
		//是否已经领取过金币提升武器
		int isHaveFree = (int) PlayerPrefs.GetInt("isHaveGottenFreeMoneyEnhanceWeapon");
		if (isHaveFree == 1) {
			return;
		} else {
			UIManager.GetUI<UISinglePopup> ().ShowCoin (instance.m_weaponSpec.GetCost ());
            instance.FreeToPlayerUpgradeWeaponSomeV(m_weaponSpec.GetCostType(),m_weaponSpec.GetCost());
			PlayerPrefs.SetInt ("isHaveGottenFreeMoneyEnhanceWeapon", 1);
		}
	}

	public void FreeToPlayerUpgradeWeaponSomeV(MoneyType mt,int v)
	{
		PackData packdata = Save.GetPackData();
		packdata.Earn(mt, v);
	}
	/// <summary>
	/// Ignored for weapons missing from the save, or while m_Upgrade is false because the weapon is
	/// locked or at max. Cost reports success through consumeSuccess. Only on success is the level
	/// raised, the panel redrawn from the new level and Upgrade posted with {id, lev}.
	/// </summary>
	public void UpgradeCurrentWeapon(object args){
		if(!Save.GetWeaponSaveData().WeaponUserDataDict.ContainsKey(WeaponId.ToString()))
			return;
		if (m_Upgrade == false)
			return;
		bool consumeSuccess;
		Save.GetPackData().Cost(m_weaponSpec.GetCostType(), m_weaponSpec.GetCost(),out consumeSuccess);
		if(consumeSuccess){
			Main.LostCurrentAndCoin("武器强化",m_weaponSpec.GetCostType(),m_weaponSpec.GetCost());
			Main.SetConsumeTimes("武器强化");
			Save.GetWeaponSaveData().WeaponUserDataDict[WeaponId.ToString()].Lev += 1;
			int lev = Save.GetWeaponSaveData().WeaponUserDataDict[WeaponId.ToString()].Lev;
			ShowCurrentWeaponDescription (WeaponId, lev, m_WeaponType);
			RefreshButton (WeaponId, lev);
			center.PostNotification("Upgrade",null,new EventArgsData(new object[] { WeaponId,lev }));
			GameAnalyzeLM.Instance.SetUpgradWeaponCount(WeaponId, lev);

			//强化武器
			if(StoryManager.isRunningTheStory(6072))
			{
				StoryCondition.SetSpecialDisableCondition(6072, 1);
			}
		}
	}

	/// <summary>
	/// Sets the weapon straight to its max level without spending currency, under the same guards
	/// as a normal upgrade. It then redraws and posts Upgrade as UpgradeCurrentWeapon does.
	/// </summary>
	public void OneKeyMaxLevelSuccess()
	{
		int maxLev = WeaponManager.Instance.GetWeaponMaxLev(WeaponId);
		if(!Save.GetWeaponSaveData().WeaponUserDataDict.ContainsKey(WeaponId.ToString()))
			return;
		if (m_Upgrade == false)
			return;
		Save.GetWeaponSaveData().WeaponUserDataDict[WeaponId.ToString()].Lev = maxLev;
		GameAnalyzeLM.Instance.SetUpgradWeaponCount(WeaponId, maxLev);
		ShowCurrentWeaponDescription (WeaponId, maxLev, m_WeaponType);
		RefreshButton (WeaponId, maxLev);
		center.PostNotification("Upgrade",null,new EventArgsData(new object[] { WeaponId,maxLev }));
	}
	
	/// <summary>
	/// Also caches the spec for this level, which prices the next upgrade. There are three states.
	/// A locked weapon shows the unlock button with its hint. An unlocked weapon at or above max
	/// shows a dark Upgrade button with its collider disabled. Otherwise the button is enabled and
	/// shows the cost and currency sprite.
	/// </summary>
	private void RefreshButton(int id,int lev){

		m_weaponSpec = WeaponManager.Instance.GetWeaponSpecDict()[id][lev];
		int maxlev = WeaponManager.Instance.GetWeaponMaxLev (WeaponId);
		bool unlock = Save.GetWeaponSaveData().WeaponUserDataDict [id.ToString()].Unlock;
		if (unlock == false) {
			UnlockButton.gameObject.SetActive(true);
			UpgradeButton.SetActive(false);
			m_Upgrade = false;
			UILabel text = UnlockButton.GetComponentInChildren<UILabel>();
			if(text){
				text.text = UnlockTips();
			}
		} else {
			UnlockButton.gameObject.SetActive(false);
			UpgradeButton.SetActive(true);
			if (lev >= maxlev) {
				m_Upgrade = false;
				UpgradeButton.GetComponent<UISprite>().color = new Color(0,0,0,1);
				UpgradeLabel.text = "满级";
				costTypeSprite.gameObject.SetActive(false);
				UpgradeButton.GetComponent<BoxCollider>().enabled = false;
			} else {
				m_Upgrade = true;
				UpgradeButton.GetComponent<BoxCollider>().enabled = true;
				UpgradeButton.GetComponent<UISprite>().color = new Color(1,1,1,1);
				UpgradeLabel.text = m_weaponSpec.GetCost() + " 升级";
				costTypeSprite.gameObject.SetActive(true);
				string currencyName = UIGlobal.GetCurrencyName((int)m_weaponSpec.GetCostType());
				costTypeSprite.spriteName = currencyName;
			}
		}
		m_GiftBagPopObject = WeaponSelect.instance.GiftBagPopObject;
		// The one-key-max button appears only for an unlocked weapon below max, when GiftsType is
		// 0 and the gift bag either fits all weapons or lists this id.
		if(unlock && lev < maxlev && GiftBagPopManager.Instance.m_GiftsType == 0)
		{
			if(m_GiftBagPopObject.AllWeaponFit || m_GiftBagPopObject.WeaponIdList.Contains(WeaponId))
			{
				m_OneKeyMax.gameObject.SetActive(true);
			}
			else
			{
				m_OneKeyMax.gameObject.SetActive(false);
			}
		}
		else
		{
			m_OneKeyMax.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Reads the panel's current WeaponId through instance, and returns false when that weapon has
	/// no save entry.
	/// </summary>
	public static bool isMaxLevelOfCurWeapon()
	{
		bool result = false;
		int maxLev = WeaponManager.Instance.GetWeaponMaxLev (instance.WeaponId);
		WeaponUserData wud = null;
		if(!Save.GetWeaponSaveData().WeaponUserDataDict.TryGetValue(instance.WeaponId.ToString(),out wud))
			return result;
		int lev = wud.Lev;
		if (lev >= maxLev) {
			result = true;
		}
		return result;
	}
	
	private void ShowCurrentWeaponDescription(int id,int lev,WeaponType type){
		int maxlev = WeaponManager.Instance.GetWeaponMaxLev(WeaponId);
		WeaponSpec weaponSpec = WeaponManager.Instance.GetWeaponSpecDict()[id][lev];
		AmmunitionData ammunitionSpec = WeaponManager.Instance.GetAmmunitionSpec (id, lev);
		// Below max, the arrows show the next level's values and the bars scale against the max
		// level. At max, all three arguments are the current data, so both bars read 1.
		if (lev < maxlev) {
			AmmunitionData nextammunitionSpec = WeaponManager.Instance.GetAmmunitionSpec (id, lev + 1);
			AmmunitionData maxammunitionDate = WeaponManager.Instance.GetAmmunitionSpec (id, maxlev);
			ShowAttribute (ammunitionSpec,nextammunitionSpec,maxammunitionDate);
		} else {
			ShowAttribute(ammunitionSpec,ammunitionSpec,ammunitionSpec);
		}
		ShowBaseInfo (id, lev, weaponSpec);
		ShowUpgradeInfo (lev, weaponSpec, ammunitionSpec);
	}

	private void ShowBaseInfo(int id, int lev, WeaponSpec weaponSpec){
		LevLabel.text = "[FFA500]Lv."+lev+"[-] /"+(WeaponManager.Instance.GetWeaponMaxLev(id)).ToString();
	}
	
	private void ShowAttribute(AmmunitionData current,AmmunitionData next,AmmunitionData max){
		AttackLabel.text = current.Damage.ToString()+"[FFA500]->"+next.Damage.ToString()+"[-]";
		ShootLabel.text = current.DesInterval.ToString()+"[FFA500]->"+next.DesInterval.ToString()+"[-]";
		// The bar fill is current over max; for example, Damage 50 against a max-level Damage of
		// 200 gives 0.25.
		AttackProgressBar.value = (float)current.Damage/(float)max.Damage;
		ShootProgressBar.value = (float)current.DesInterval/(float)max.DesInterval;
	}

	private void ShowUpgradeInfo(int lev,WeaponSpec weaponSpec,AmmunitionData ammunitionSpec){
		// Switches to the activated state once the level reaches the spec's upgrade-mod level, and
		// ActiveStatus and WeaponLev switch with it.
		if (lev >= weaponSpec.GetUpgradeModlev()) {
			AmmunitionLevLabel.text = "[00FF00]已激活[-]";
			ActiveStatus[0].SetActive(false);
			ActiveStatus[1].SetActive(true);
			WeaponLev.text = "二阶";
		} else {
			AmmunitionLevLabel.text = "达到[FFA500]Lv."+weaponSpec.GetUpgradeModlev()+"[-]后激活";
			ActiveStatus[0].SetActive(true);
			ActiveStatus[1].SetActive(false);
			WeaponLev.text = "一阶";
		}
	}
}
