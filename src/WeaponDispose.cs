/*
 * Holds weapon-related static state and finds fire point transforms by numeric id under a car's
 * FirePoint child. WeaponInfo pairs an ammunition id with an upgrade count. The two GetFirePoint
 * overloads differ only in where the search starts.
 */
using UnityEngine;

//使用到的定义
public class WeaponDefine
{

}

//武器定属
public class WeaponInfo
{
		private int ammunitionId;
		private int upgradeCount;
		public WeaponInfo(int ammunitionId, int upgradeCount)
		{
				this.ammunitionId = ammunitionId;
				this.upgradeCount = upgradeCount;
		}
		public int GetAmmunitionId()
		{
				return ammunitionId;
		}
		public int GetUpgradeCount()
		{
				return upgradeCount;
		}
}


public class WeaponDispose
{
    /// <summary>
    /// 武器种类
    /// </summary>
    public static WeaponType weaponType;
    /// <summary>
    /// 武器威力系数
    /// </summary>
    public static float AttackArg;
    /// <summary>
    /// 是否处于攻击状态
    /// </summary>
    public static bool isAttack;
	
	public static Transform GetFirePoint(int id)
	{
		// The search starts from the parent of the player's CarBody, so FirePoint must be a
		// sibling of CarBody. GetPlayer() and CarBody must both be non-null here.
		Transform fatherPoint = PlayerManager.GetPlayer().CarBody.transform.parent;
		if(fatherPoint == null){
			Debug.Log("CarBody is not found");
			return null;
		}
		
		// The path is FirePoint/ followed by the id, so id 2 looks up FirePoint/2. A missing point
		// logs an error and returns null.
		Transform point = fatherPoint.transform.FindChild("FirePoint/"+id);


		if(point == null){
			Debug.LogError("Can not found firepoint");
			return null;
		}
		return point;
	}

	/// <summary>
	/// The same lookup, starting at the given car transform instead of the player's.
	/// </summary>
	public static Transform GetFirePoint(Transform car,int id)
	{
		Transform fatherPoint = car;
		if(fatherPoint == null){
			Debug.Log("CarBody is not found");
			return null;
		}
		
		Transform point = fatherPoint.transform.FindChild("FirePoint/"+id);
		
		
		if(point == null){
			Debug.LogError("Can not found firepoint");
			return null;
		}
		return point;
	}
}
