/// <summary>
/// The game's own counts for analysis: each pay point shown and paid, and the cars, drivers and
/// weapons the player has, levels up and uses, sent as DataEye events.
/// </summary>
public class GameAnalyzeLM
{
    /// <summary>
    /// One shared instance, created when the type is first used.
    /// </summary>
    public static readonly GameAnalyzeLM Instance = new GameAnalyzeLM();

    private void AddCount(string pKey)
    {
        // The key itself is the event id, so each call sends one more event of that name.
        DCEvent.onEvent(pKey);
    }

    private void SetCount(string pKey, int pValue)
    {
        // The value becomes part of the event id. For example, SetUserEnhanceCarLevelCount(3, 5)
        // sends "UserEnhanceCarLevel_3_5", so each level is a separate event name.
        DCEvent.onEvent(pKey + "_" + pValue);
    }

    public void PayPointUIPOPCount(int pId)
    {
        AddCount("PayPointUIPOP_" + pId);
    }

    public void PayPointPaySuccessCount(int pId)
    {
        AddCount("PayPointPaySuccess_" + pId);
    }

    public void SetUserHasCarCount(int pCarId)
    {
        // Ownership is sent as the value 1, e.g. car 7 gives "UserHasCar_7_1".
        SetCount("UserHasCar_" + pCarId, 1);
    }

    public void SetUserEnhanceCarLevelCount(int pCarId, int pLevel)
    {
        SetCount("UserEnhanceCarLevel_" + pCarId, pLevel);
    }

    public void SetUserCarStarLevelCount(int pCarId, int pStar)
    {
        SetCount("UserCarStarLevel_" + pCarId, pStar);
    }

    public void SetUserUseCarCount(int pCarId)
    {
        AddCount("UserUseCar_" + pCarId);
    }

    public void SetHasDriverCount(int pDriverId)
    {
        SetCount("HasDriver_" + pDriverId, 1);
    }

    public void SetUpgradeDriverCount(int pDriverId, int pLevel)
    {
        SetCount("UpgradeDriver_" + pDriverId, pLevel);
    }

    public void SetUseDriverCount(int pDriverId)
    {
        AddCount("UseDriver_" + pDriverId);
    }

    public void setHasWeaponCount(int pWeaponId)
    {
        SetCount("HasWeapon_" + pWeaponId, 1);
    }

    public void SetUpgradWeaponCount(int pWeaponId, int pLevel)
    {
        // The key text is the event id as sent, so editing its spelling changes the event name.
        SetCount("UpgradWeapon_" + pWeaponId, pLevel);
    }

    public void SetUseWeaponCount(int pWeaponId)
    {
        AddCount("UseWeapon_" + pWeaponId);
    }
}
