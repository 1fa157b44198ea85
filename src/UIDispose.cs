/*
 * Registers every UI prefab path with UIManager, then runs the post-load step. Each LoadUI call
 * here uses the default pShow of false, so it only records the path and its derived name for
 * on-demand loading; nothing is instantiated here. If two paths produced the same name, the later
 * call would replace the earlier one in the path table. AfterLoadUI runs only after the whole list
 * is registered.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

/// <summary>
/// UI统一处理
/// </summary>
public class UIDispose
{
    /// <summary>
    /// Called from UIManager.StartLoadAllUI; UIManager.Init must run first, because LoadUI writes
    /// to tables that Init creates.
    /// </summary>
    public static void LoadAllUI()
    {
        // Registered under the name ToolDispose.GetLastName derives from this path; GetUIObject
        // later looks windows up by that name, compared with a type name.
        UIManager.Instance.LoadUI("Tool/ChapterGizmo");
        UIManager.Instance.LoadUI("UI/UIDialog");
        UIManager.Instance.LoadUI("UI/UIGame");
        UIManager.Instance.LoadUI("UI/UIGirlMgr");
        UIManager.Instance.LoadUI("UI/UILoading");
        UIManager.Instance.LoadUI("UI/UIMain");
        UIManager.Instance.LoadUI("UI/UIQuickPayment");
        UIManager.Instance.LoadUI("UI/UISettings");
        UIManager.Instance.LoadUI("UI/UITop");
        UIManager.Instance.LoadUI("UI/Game/PauseMenu");
        UIManager.Instance.LoadUI("UI/Login/UILogin");
        UIManager.Instance.LoadUI("UI/Lottery/LotteryResult");
        UIManager.Instance.LoadUI("UI/Lottery/UILottery");
        UIManager.Instance.LoadUI("UI/Main/UIBulletin");
        UIManager.Instance.LoadUI("UI/Main/UIUpdateVersion");
        UIManager.Instance.LoadUI("UI/Main/UIKeFuPopup");
        UIManager.Instance.LoadUI("UI/Map/UIMap");
        UIManager.Instance.LoadUI("UI/Plot/Ask");
        UIManager.Instance.LoadUI("UI/Result/CarPromotePopup");
        UIManager.Instance.LoadUI("UI/Result/UIGiftPay");
        UIManager.Instance.LoadUI("UI/Result/UIRevive");
        UIManager.Instance.LoadUI("UI/Result/UIGetReward");
        UIManager.Instance.LoadUI("UI/Result/UISettleFail");
        UIManager.Instance.LoadUI("UI/Result/UISettleSuccess");
        UIManager.Instance.LoadUI("UI/Store/UIBagPopup");
        UIManager.Instance.LoadUI("UI/Store/UISinglePopup");
        UIManager.Instance.LoadUI("UI/Store/UIBagPopupDetail");
        UIManager.Instance.LoadUI("UI/Store/UISinglePopupDetail");
        UIManager.Instance.LoadUI("UI/Weapon/UIWeapon");
        UIManager.Instance.LoadUI("UINew/JinJiSettle");
        UIManager.Instance.LoadUI("UINew/UIFriendAndWorldBillbord");
        UIManager.Instance.LoadUI("UINew/UILoadingGK");
        UIManager.Instance.LoadUI("UINew/UIMail");
        UIManager.Instance.LoadUI("UINew/UINotice");
        UIManager.Instance.LoadUI("UINew/UIPlayerInfo");
        UIManager.Instance.LoadUI("UINew/UIRunup");
        UIManager.Instance.LoadUI("UINew/UIRush");
        UIManager.Instance.LoadUI("UINew/UISellHub");
        UIManager.Instance.LoadUI("UINew/UIUnlimit");
        UIManager.Instance.LoadUI("UINew/UnlimitResult");
        UIManager.Instance.LoadUI("UINew/Billboard/UIconecting");
        UIManager.Instance.LoadUI("UINew/Billboard/UIReNamePop");
        UIManager.Instance.LoadUI("UINew/Jinji/JinJiMatch");
        UIManager.Instance.LoadUI("UINew/Jinji/JinJiShop");
        UIManager.Instance.LoadUI("UINew/Jinji/UIConnecting");
        UIManager.Instance.LoadUI("UINew/Jinji/UIJinJi");
        UIManager.Instance.LoadUI("UINew/Logic/UIDropPopup");
        UIManager.Instance.LoadUI("UINew/Logic/UIPJPropertyPopup");
        UIManager.Instance.LoadUI("UINew/Logic/UITechGirl");
        UIManager.Instance.LoadUI("UINew/Logic/Car/CarPropertyBoard");
        UIManager.Instance.LoadUI("UINew/Logic/Car/CarShop");
        UIManager.Instance.LoadUI("UINew/Logic/Car/UIGaizaoSuccessPopup");
        UIManager.Instance.LoadUI("UINew/Logic/Car/UIJinJieSuccessPopup");
        UIManager.Instance.LoadUI("UINew/Logic/Car/Enhance/UIEnhancePopup");
        UIManager.Instance.LoadUI("UINew/Logic/PeiJian/UIPJWindow");
        UIManager.Instance.LoadUI("UINew/Ready/UIReady");
        UIManager.Instance.LoadUI("UINew/Result/UnlimitSettle");
        // The UIStart name also appears in UIBase.OnShow's list of types that skip hooking and
        // label localization.
        UIManager.Instance.LoadUI("UINew/Start/UIStart");

        // Runs after every path is registered, so any window it requests by name can be
        // auto-loaded.
        UILoad.AfterLoadUI();
    }

}
