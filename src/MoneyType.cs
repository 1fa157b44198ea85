public enum MoneyType {
    /// <summary>
    /// Starts at 1; Revive is 5.
    /// </summary>
    Coin = 1,       //飞车币
    Diamond = 2,    //钻石
	RMB = 3,     	//rmb
    honorCoin = 4,       //尊贵币
    Revive = 5      //用于金币复活
};
