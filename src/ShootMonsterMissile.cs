/*
 * Fires a volley of two or three homing missiles from a monster, in two phases. Shoot spawns one
 * lock target per missile beside the player's car, and each TargetBehaviour reports back through
 * SetCanShoot once it settles. When every slot has reported, the missiles load asynchronously,
 * each aimed at its own slot's target. Once all of them have loaded, Release clears the slots.
 * Init must run first, because it sizes the slot arrays and picks the fire points.
 */
using UnityEngine;

public class ShootMonsterMissile : ShootAmmunitionMono {

	//1发或2发或3发 (1)为中心(2)为左右
	private Transform[] m_FirePoints;
	private int m_MissileNum;
	private int m_LoadedMissileCount;

	private bool[] m_CanShoot = new bool[3];
	private GameObject[] m_TargetObject = new GameObject[3];

	void Start () {

	}

	public override void Init () {
		base.Init ();
		// Random.Range with int bounds excludes the maximum, so randomNum is 0 or 1, which gives 2
		// or 3 missiles.
		int randomNum = Random.Range (0, 2);
		if (randomNum == 1) {
			m_MissileNum = 3;
		} else {
			m_MissileNum = 2;
		}
		m_CanShoot = new bool[m_MissileNum];
		m_TargetObject = new GameObject[m_MissileNum];
		Release ();
		SetFirePoints ();
	}

	/// <summary>
	/// Maps slots to the children of FirePoint named L, M and R. With two missiles, slot 0 is L and
	/// slot 1 is R.
	/// </summary>
	private void SetFirePoints(){
		m_FirePoints = new Transform[m_MissileNum];
		switch (m_MissileNum) {
			case 1:
				m_FirePoints[0] = FirePoint.FindChild("M");
				break;
			case 2:
				m_FirePoints[0] = FirePoint.FindChild("L");
				m_FirePoints[1] = FirePoint.FindChild("R");
				break;
			case 3:
				m_FirePoints[0] = FirePoint.FindChild("L");
				m_FirePoints[1] = FirePoint.FindChild("M");
				m_FirePoints[2] = FirePoint.FindChild("R");
				break;
			default:
				Debug.LogError("No This MissileNum:"+m_MissileNum);
				break;
		}
	}

	/// <summary>
	/// 发射(动物本身调用)
	/// </summary>
	public override void Shoot(){
		LoadTarget();
	}

	/// <summary>
	/// 发射(Animator帧动画事件调用)
	/// </summary>
	public void ShootMissile(){
		LoadMissile();
	}

	private void LoadMissile(){
		m_LoadedMissileCount = 0;
		for(int i=0;i<m_MissileNum;i++){
			string assetPath= CsvTable<Model>.GetRow(ammunitionData.ModelId).AssetPath;
			// The slot index is passed as the extra load argument, so the callback can pick the
			// matching fire point and target.
			AssetManager.LoadAsync(this, assetPath, FinishLoadMissile, AssetGroup.SceneElement,i);
		}
	}
	
	private void FinishLoadMissile(AssetResOut pAssetResout, params object[] pArgs)
	{
		GameObject bullet = pAssetResout.CreateGameObject();
		bullet.transform.parent = m_FirePoints [(int)pArgs[0]];
		bullet.transform.localPosition = Vector3.zero;
		bullet.transform.localScale = Vector3.one;

		//创建子弹
		MissileMove missile = bullet.AddComponent<MissileMove> ();
		missile.Speed = ammunitionData.Speed;
		missile.Target = m_TargetObject [(int)pArgs [0]];

		missile.ResetParent ();
		missile.SetRoatation ();
		missile.DoMove ();
		AmmunitionInfo info = bullet.AddComponent<AmmunitionInfo> ();
		info.ammunitionData = ammunitionData;
		info.Type = WeaponType.Bullet;
		// Loads are async, so this resets lock state only once every missile has arrived.
		m_LoadedMissileCount++;
		if(m_LoadedMissileCount == m_MissileNum){
			Release();
		}
	}

	private void LoadTarget(){
		int lane = RoadPosManager.GetSingleton ().GetPlayerLane ();
		int[] laneArray = new int[m_MissileNum];
		laneArray = RoadPosManager.GetSingleton ().GetTargetArray (m_MissileNum);

		for (int i = 0; i < m_MissileNum; i++) {
			string assetPath= CsvTable<Model>.GetRow(600003).AssetPath;
			// The extra arguments are the player's lane, this target's lane and the slot index,
			// read back in that order as pArgs[0], [1] and [2].
			AssetManager.LoadAsync(this, assetPath, FinishLoadTarget, AssetGroup.SceneElement,lane,laneArray[i],i);
		}
	}

	private void FinishLoadTarget(AssetResOut pAssetResout, params object[] pArgs)
	{
		GameObject target = pAssetResout.CreateGameObject();
		// The target shares the car body's parent, and its local x is the point of its assigned
		// lane.
		target.transform.parent = PlayerManager.GetPlayer().CarBody.transform.parent;
		target.transform.localPosition = new Vector3(SceneDispose.LanePointList[(int)pArgs[1]],0,0);
		target.transform.localScale = Vector3.one;

		TargetBehaviour tb = target.AddComponent<TargetBehaviour> ();
		tb.PlayerLane = (int)pArgs [0];
		tb.CurLane = (int)pArgs [1];
		tb.Id = (int)pArgs [2];
		tb.CallBack = new LockCallBack (SetCanShoot);
		target.AddComponent<TargetEvent> ();
	}

	/// <summary>
	/// Each TargetBehaviour calls this when it settles, passing its slot id and its object. The
	/// volley fires only when all m_MissileNum slots are set; with 3 missiles, the third report
	/// triggers ShootMissile.
	/// </summary>
	public void SetCanShoot(params object[] pArgs){
		int id = (int)pArgs [0];
		GameObject go = (GameObject)pArgs [1];
		m_CanShoot [id] = true;
		m_TargetObject [id] = go;

		bool isCanShoot = true;
		for (int i = 0; i < m_MissileNum; i++) {
			if(m_CanShoot[i] == false){
				isCanShoot = false;
			}
		}
		if (isCanShoot) {
			ShootMissile();
		}
	}

	/// <summary>
	/// Loops to m_MissileNum, so the arrays must already be sized to it, as Init does.
	/// </summary>
	public void Release(){
		for (int i = 0; i < m_MissileNum; i++) {
			m_CanShoot[i] = false;
			m_TargetObject[i] = null;
		}
	}
	// Update is called once per frame
	void Update () {
		
	}
}
