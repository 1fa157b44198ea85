/*
 * Loads one weapon model twice and mounts the copies on the player mesh's left and right weapon
 * points, mirrored by X scale. LoadModel checks the mount points, stores the fire effect path, and
 * starts two asynchronous loads of the same asset tagged 1 and -1. FinishLoad uses the tag to pick
 * the side and registers the weapon with ShootManager and CarColor. It also adds a locked
 * Rigidbody and a WeaponEvent, then calls SetFireFx to attach the fire effect at that weapon's
 * firepoint. The mount points, fxPath and the weapon fields are kept between these calls.
 */
using UnityEngine;

public class LoadTwoWeapon : ILoadWeaponModel {

	Transform weaponPointL;
	Transform weaponPointR;
	
	GameObject weaponL;
	GameObject weaponR;
	
	string fxPath;
	
	public void LoadModel(int modelId,int fxId){
		// Both the player and its MeshModel must exist before any load starts; otherwise nothing
		// is loaded.
		if(null == PlayerManager.GetPlayer() || PlayerManager.GetPlayer().MeshModel == null){
			Debug.LogError("CarBody is not found");
			return;	
		}
		GameObject fatherPoint = PlayerManager.GetPlayer().MeshModel;
		if(fatherPoint == null){
			Debug.Log("CarBody is not found");
			return;
		}
		
		weaponPointL = fatherPoint.transform.FindChild("WeaponPointL");
		if(weaponPointL == null){
			Debug.Log("WeaponPointL is not found");
			return;
		}
		
		weaponPointR = fatherPoint.transform.FindChild("WeaponPointR");
		if(weaponPointR == null){
			Debug.Log("WeaponPointR is not found");
			return;
		}

		// fxPath is stored before either load starts because SetFireFx reads it later, once each
		// load finishes.
		fxPath = CsvTable<Effect>.GetRow(fxId).AssetPath;
		string assetPath = CsvTable<Model>.GetRow(modelId).AssetPath;
		
		
		// The trailing 1 and -1 are the side tags that FinishLoad reads from pArgs[0]. A value of
		// 1 selects the left point and -1 the right.
		AssetManager.LoadAsync(
			this,
			assetPath, 
			FinishLoad, 
			(int)ResourceType.PlayerWeapon,
			1);
		
		AssetManager.LoadAsync(
			this,
			assetPath, 
			FinishLoad, 
			(int)ResourceType.PlayerWeapon,
			-1);
	}
	
	
	void FinishLoad (AssetResOut pAssetResout, params object[] pArgs)
	{
		GameObject creat = pAssetResout.CreateGameObject ();
		if(creat == null){
			Debug.Log("Creat is null");
			return;
		}
		
		int direct = (int)pArgs[0];
		
		if(direct == 1)
		{
			weaponL = creat;
			creat.transform.parent = weaponPointL;
			
			ShootManager.Instance.CurrentWeaponObjList.Add(weaponL);
		}
		else if(direct == -1){
			weaponR = creat;
			creat.transform.parent = weaponPointR;
			
			ShootManager.Instance.CurrentWeaponObjList.Add(weaponR);
		}

		creat.transform.localPosition = Vector3.zero;
		// direct is 1 or -1 here, so the right weapon gets X scale -1 and shows as a mirror image
		// of the left one.
		creat.transform.localScale = new Vector3(direct * 1.0f, 1, 1);
		creat.transform.localRotation = Quaternion.Euler(Vector3.zero);
		
		Rigidbody obj = creat.AddComponent<Rigidbody>();
		obj.useGravity = false;
		// Gravity is off, position is frozen and rotation is locked, so the Rigidbody cannot move
		// the weapon off its mount.
		obj.constraints = RigidbodyConstraints.FreezePosition;
		obj.freezeRotation=true;
		
		creat.AddComponent<WeaponEvent>();
		
		MeshRenderer mesh = creat.GetComponentInChildren<MeshRenderer>();
		if(mesh)
		{
			CarColor.Instance.ObjectList.Add(mesh.transform);
			CarColor.Instance.ColorList.Add(mesh.material.color);
		}		
		Animator animator = creat.GetComponentInChildren<Animator>();
		if(animator)
		{
			animator.runtimeAnimatorController = Resources.Load("weapon") as RuntimeAnimatorController;
		}
		SetFireFx(direct);
	}
	
	void SetFireFx(int direct){
		if(string.IsNullOrEmpty(fxPath))
		{
			Debug.Log("fxPath is Empty");
			return;	
		}
		if(direct == 1){
			// weaponL was set in FinishLoad just before this call for the same tag, so each side
			// finds the firepoint of its own new weapon.
			Transform point = weaponL.transform.FindChild ("weapon/firepoint");
			FxLoder fxLoader = new FxLoder();
			fxLoader.LoadFx(fxPath, point, false);
			
			ShootManager.Instance.mapFireFx.Add(fxLoader);
		}
		else if(direct == -1)
		{
			Transform point = weaponR.transform.FindChild ("weapon/firepoint");
			FxLoder fxLoader = new FxLoder();
			fxLoader.LoadFx(fxPath, point, false);
			
			ShootManager.Instance.mapFireFx.Add(fxLoader);
		}
	}

}
