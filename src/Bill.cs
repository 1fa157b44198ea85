/*
 * Singleton that charges for purchases. In-game currencies are taken from saved pack data, while
 * RMB payments look up a billing code and are handed to the Android SDK.
 */
using UnityEngine;

public class Bill
{
	private PackData pack;

	private Bill()
	{
		// Pack data is fetched once, when the static instance is created, and every later charge
		// uses that same object.
		pack = Save.GetPackData();
	}

	private static Bill m_instance = new Bill();
	public static Bill instance
	{
		get
		{
			return m_instance;
		}
	}

    public void Cost(Fee fee, PayHandle result, int billID = 0, bool isGamePause = true, params object[] args)
    {
        Cost((MoneyType)fee.type, fee.count, result, billID, isGamePause);
    }
    
	/// <summary>
	/// 计费
	/// </summary>
	/// <param name="type">计费类型</param>
	/// <param name="cost">内部货币所需的值</param>
	/// <param name="billID">话费使用的断代码ID</param>
	/// <param name="result">计费之后的回调句柄</param>
	/// <param name="isGamePause">是否暂停游戏</param>
	public void Cost(MoneyType type, int cost, PayHandle result, int billID = 0, bool isGamePause = true, params object[] args)
	{
		bool success = false;
		switch (type)
		{
		// Coin, Diamond and Revive all go through the same pack call, and result receives its
		// success flag right away.
		case MoneyType.Coin:
		case MoneyType.Diamond:
			pack.Cost(type, cost, out success, true);
			result(success, args);
			break;
		case MoneyType.Revive:
			pack.Cost(type, cost, out success, true);
			result(success, args);
			break;
		case MoneyType.RMB:
			BillingCode bc = CsvTable<BillingCode>.GetRow(billID);
			// When billID has no BillingCode row, nothing is charged and result is never called.
			if (bc != null)
			{
				string code = bc.CODE;
				AndroidSDK.TryPay(isGamePause, result, code, args);
			}
			break;
		}
	}
}
