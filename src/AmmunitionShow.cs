/*
 * Shows the ammunition model of the weapon that the weapon screen selects or upgrades. Awake finds
 * the object tagged "Ammunition" to use as the parent and registers for Rechange and Upgrade on
 * the shared notification center. Each event destroys the current model and starts an async load
 * of the new one. FinishLoadModel then attaches that model under FirePoint.
 */
using UnityEngine;

public class AmmunitionShow : UIWeaponEvent {
	public Transform FirePoint;

	private GameObject DisplayObj;

	void Awake(){
		FirePoint = GameObject.FindGameObjectWithTag ("Ammunition").transform;
		Init ();
		AddEventHandler("Rechange", RechangeWeapon);
		AddEventHandler("Upgrade", RechangeWeapon);
	}

	//根据选中武器发射子弹
	public override void RechangeWeapon(object sender, EventArgsData e){
		// Args[0] holds the weapon id. The level is read from the save data, so an Upgrade event,
		// which is posted after the saved level rises, shows the new level's model.
		int id =  (int)e.Args [0];
        int lev = Save.GetWeaponSaveData().WeaponUserDataDict[id.ToString()].Lev;
		WeaponType type = WeaponManager.Instance.GetCurrentType(id);
		ReleaseShoot();
		Shoot (id, lev);
	}

	private void Shoot(int id,int lev){
		AmmunitionData ammunitionData = WeaponManager.Instance.GetAmmunitionSpec(id, lev);
		LoadDisplayModel (ammunitionData.DisplayId);
	}

	private void LoadDisplayModel(int id){
		string assetPath= CsvTable<Model>.GetRow(id).AssetPath;
		AssetManager.LoadAsync(this, assetPath, FinishLoadModel, AssetGroup.SceneElement);
	}

	private void FinishLoadModel(AssetResOut pAssetResout, params object[] pArgs)
	{
		GameObject display = pAssetResout.CreateGameObject();
		display.transform.parent = FirePoint;
		display.transform.localPosition = Vector3.zero;
		display.transform.localScale = Vector3.one;
		DisplayObj = display;
	}

	private void ReleaseShoot(){
		if(DisplayObj)
			Destroy (DisplayObj);
	}
}
