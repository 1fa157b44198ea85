/*
 * Drives a transform skill that is toggled on and off rather than respawned. The first Shoot loads
 * the fire effect and the skill box, and later calls only re-enable them. StopShoot hides both and
 * posts HitExit.
 */
using UnityEngine;

public class ShootTransformSkillMono : ShootAmmunitionMono {

	private GameObject skillBox;
	void Start () {
		Init ();
	}
	/// <summary>
	/// 发射
	/// </summary>
	public override void Shoot(){
		if(m_FxLoder == null){
			ShowFireFx();
		}else{
			m_FxLoder.SetFxObjActive(true);
		}
		if(skillBox == null){
			Load();
		}else{
			skillBox.SetActive(true);
		}
	}

	private void Load(){
		string assetPath= CsvTable<Model>.GetRow(ammunitionData.ModelId).AssetPath;
		AssetManager.LoadAsync(this, assetPath, FinishLoad, AssetGroup.SceneElement);
	}
	
	
	private void FinishLoad(AssetResOut pAssetResout, params object[] pArgs)
	{
		skillBox = pAssetResout.CreateGameObject();
		skillBox.transform.parent = FirePoint;
		skillBox.transform.localPosition = Vector3.zero;
		// Stretches the box along local z by the ammunition's Distance, so a Distance of 5 makes
		// it five times its model length.
		skillBox.transform.localScale = new Vector3(1,1,ammunitionData.Distance);
		Transform collosion = skillBox.transform.FindChild ("Collosion");
		// Only a child named Collosion receives the AmmunitionInfo with the ammunition data.
		// Without that child, the box is shown but carries no such data.
		if (collosion) {
			AmmunitionInfo info =collosion.gameObject.AddComponent<AmmunitionInfo>();
			info.ammunitionData = ammunitionData;
			info.Type = WeaponType.Transform;
		}

	}
	/// <summary>
	/// 停止发射
	/// </summary>
	public override void StopShoot(){
		if(m_FxLoder != null){
			m_FxLoder.SetFxObjActive(false);
		}
		if(skillBox != null){
			skillBox.SetActive(false);
		}
		HitMonsterNotification.GetInstance().PostNotification("HitExit");
	}

	public override void ShowFireFx ()
	{
		if(m_FxLoder == null){
			m_FxLoder = new FxLoder();
			m_FxLoder.LoadFx(ammunitionData.FireFxId,FirePoint,true);
		}else{
			m_FxLoder.SetFxObjActive(true);
		}
	}
}
