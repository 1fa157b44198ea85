/*
 * Drives the game's side screens from the main menu and then checks the save, or the screen, for
 * the result. Each Fact runs its static body inside GameRun.Isolated. The body either boots to the
 * main menu or boots from a PlayerPrefs save it seeds itself, then acts by clicking widgets or
 * calling screen methods directly. ShowScreen is the shared wait after each screen change. Most
 * bodies note the coin count first and compare it at the end, so a reward paid twice or not at all
 * shows as a wrong sum. VersionUpdate alone starts its own server and changes an environment
 * variable, and it restores both in its finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The player's side jobs off the main menu: tasks, sign-in, mail, notices, billboard and invites,
// rename, settings, gift code, version update, quitting and the wipe of an old save.
[Collection("game")]
public class MetaTests
{
    /// <summary>
    /// Waits up to 10 seconds until UIChange reports the named screen as current and no loading
    /// screen is left, then waits half a second more so the screen has settled before any click; on
    /// timeout the failure message names the screen.
    /// </summary>
    static void ShowScreen(string name)
    {
        Assert.True(GameRun.Until(() => UIChange.instance.Cur.name == name && UIChange.loading == null, 10f), "screen " + name + " did not show");
        GameRun.Wait(0.5f);
    }

    [Fact]
    public void FinishedMissionPaysItsRewardOnce() { GameRun.Isolated(FinishedMission); }

    static void FinishedMission()
    {
        GameRun.BootToMainMenu();
        // Baseline for the final sum: only task.Reward may be added to it, and only once.
        int coins = Save.GetPackData().CoinCount;
        UIManager.GetUI<UIMain>().NaviToReward();
        ShowScreen("PlayerInfo");
        TaskUIItem[] rows = UIManager.GetUI<UIPlayerInfo>().taskItemFatory.GridMission.GetComponentsInChildren<TaskUIItem>();
        // The mission grid has three rows here and again after the mission is done, so finishing a
        // mission does not add or drop a row.
        Assert.Equal(3, rows.Length);
        // The achievement tab has one row per achievement; the daily-only rows of the task table
        // are not among them.
        UICamera.Click(UIManager.GetUI<UIPlayerInfo>().TaskUIObj.GetComponentInChildren<TaskUI>().AchieveBtn);
        Assert.Single(UIManager.GetUI<UIPlayerInfo>().taskItemFatory.GridAchieve.GetComponentsInChildren<TaskUIItem>());
        // Unfinished missions pay nothing.
        foreach (TaskUIItem row in rows) UICamera.Click(row.gameObject);
        Assert.Equal(coins, Save.GetPackData().CoinCount);
        UIChange.instance.ChangeTo("Main");
        ShowScreen("Main");

        // The first of today's missions is played to its target.
        KeyValuePair<string, int> daily = Save.GetMissionSave().mapDailyMission.First();
        // The daily map's key is a mission table key and its value is an index into that key's
        // list: a key "12" with value 0 would read mapMission[12][0].
        TaskItem task = TaskMgr.Instance.mapMission[int.Parse(daily.Key)][daily.Value];
        // The counter that matches the mission's type is fed exactly its Target. Any other type
        // throws, so a new mission kind fails the test instead of passing unchecked.
        if (task.Type == TaskType.OverTake) TaskDispose.UpgradeOverTakes(task.Target);
        else if (task.Type == TaskType.Drift) TaskDispose.UpgradeDriftDis(task.Target);
        else if (task.Type == TaskType.Coins) TaskDispose.UpgradeBigGolds(task.Target);
        else throw new InvalidOperationException("mission type " + task.Type);

        UIManager.GetUI<UIMain>().NaviToReward();
        ShowScreen("PlayerInfo");
        rows = UIManager.GetUI<UIPlayerInfo>().taskItemFatory.GridMission.GetComponentsInChildren<TaskUIItem>();
        Assert.Equal(3, rows.Length);
        // Every row is tapped in two passes, 0.2 s apart. The final sum, which adds the reward
        // once, shows that the second tap on the finished row and the taps on the unfinished rows
        // pay nothing.
        for (int i = 0; i < 2; i++)
            foreach (TaskUIItem row in rows)
            {
                UICamera.Click(row.gameObject);
                GameRun.Wait(0.2f);
            }

        // The status map uses the same key as the daily map.
        Assert.True(Save.GetMissionSave().mapMissionStatus[daily.Key]);
        Assert.Equal(coins + task.Reward, Save.GetPackData().CoinCount);
    }

    [Fact]
    public void DailySignInPaysTodaysReward() { GameRun.Isolated(DailySignIn); }

    static void DailySignIn()
    {
        GameRun.BootToMainMenu();
        int coins = Save.GetPackData().CoinCount;

        UIManager.GetUI<UIMain>().NaviToQianDao();
        GameRun.Wait(0.5f);
        UILogin login = UIManager.GetUI<UILogin>(false);
        Assert.True(login.InShowing());
        UISignReward sign = login.GetComponentInChildren<UISignReward>();
        Assert.True(sign.isGetEnable);
        // Closed and opened again before the tap: the tap still pays once.
        login.OnPopOut();
        GameRun.Wait(0.5f);
        UIManager.GetUI<UIMain>().NaviToQianDao();
        GameRun.Wait(0.5f);
        // The reference held from the first opening shows again, so sign still points at the live
        // reward component.
        Assert.True(login.InShowing());
        // Day 1's cell is today's.
        UICamera.Click(sign.GetComponentsInChildren<UISignGrid>()[0].gameObject);
        GameRun.Wait(0.5f);

        Assert.False(sign.isGetEnable);
        Assert.Equal(1, Save.GetLoginData().curDay);
        // The expected pay is the Count of SignReward row 1, which matches curDay 1.
        Assert.Equal(coins + CsvTable<SignReward>.GetRow(1).Count, Save.GetPackData().CoinCount);

        // Closing the reward shows the server's announcement (stubs/NoticeServer/GongGao.xml), newer than the saved one.
        UICamera.Click(UIManager.GetUI<UISinglePopup>().closeBtn.gameObject);
        GameRun.Wait(0.5f);
        Assert.True(UIManager.GetUI<UIBulletin>().InShowing());
        Assert.Equal("新赛季开启，赢下比赛领双倍金币。", UIManager.GetUI<UIBulletin>().contentLabel.text);

        // Opened again the same day: today's reward is taken.
        login.OnPopOut();
        GameRun.Wait(0.5f);
        UIManager.GetUI<UIMain>().NaviToQianDao();
        GameRun.Wait(0.5f);
        Assert.True(login.InShowing());
        Assert.False(sign.isGetEnable);
    }

    [Fact]
    public void AcceptAllMailGrantsTheAttachmentsOnce() { GameRun.Isolated(AcceptAllMail); }

    static void AcceptAllMail()
    {
        GameRun.BootToMainMenu();
        // A mail as the mail server would have handed it.
        MailGetResponce mail = new MailGetResponce { id = 7, tp = 0, status = 0, text = "gift", items = new Dictionary<string, int> { { "1", 50 } } };
        // The mail goes into the saved mail list that the mail screen reads. Its single item, key
        // "1" with 50, is expected to arrive as exactly 50 coins.
        Save.GetNetData().Add_mail_list(new List<MailGetResponce> { mail });
        int coins = Save.GetPackData().CoinCount;

        UIManager.GetUI<UIMain>().NaviToMailbox();
        ShowScreen("Mail");
        UIMail ui = UIManager.GetUI<UIMail>();
        UICamera.Click(ui.accept_all_btn.gameObject);
        GameRun.Wait(0.2f);
        // The second "accept all" finds the list already empty: the sum below adds 50 only once.
        UICamera.Click(ui.accept_all_btn.gameObject);

        Assert.Empty(Save.GetNetData().Get_mail_list());
        Assert.Equal(coins + 50, Save.GetPackData().CoinCount);
    }

    [Fact]
    public void NoticeBoardShowsTheServersNotices() { GameRun.Isolated(NoticeBoard); }

    static void NoticeBoard()
    {
        GameRun.BootToMainMenu();
        UIManager.GetUI<UIMain>().NaviToNotice();
        ShowScreen("Notice");

        // The notices of the stand-in's data (stubs/NoticeServer/notices.json): a text one and one with its picture.
        UINotice notice = UIManager.GetUI<UINotice>();
        UILabel[] labels = notice.grid.GetComponentsInChildren<UILabel>();
        Assert.Contains(labels, l => l.text == "新车上线");
        Assert.Contains(labels, l => l.text == "周末比赛金币翻倍。");
        // Unlike the labels, which are checked at once, the picture is waited for up to 5 seconds;
        // exactly one enabled texture may match.
        Assert.True(GameRun.Until(() => notice.grid.GetComponentsInChildren<UITexture>().Count(t => t.enabled && t.mainTexture.width == 4) == 1, 5f));
    }

    [Fact]
    public void BillboardFriendTabAsksANewPlayerToLogIn() { GameRun.Isolated(Billboard); }

    static void Billboard()
    {
        GameRun.BootToMainMenu();
        UIManager.GetUI<UIMain>().NaviToBillboard();
        ShowScreen("Billboard");
        UIFriendAndWorldBillBoard board = UIManager.GetUI<UIFriendAndWorldBillBoard>();
        // Index 1 of btnList is the friend board; without a login that board shows the login
        // button instead of a list.
        UICamera.Click(board.btnList[1]);
        GameRun.Wait(0.2f);

        BillboardButton login = board.fwBillboard.billboardBtn;
        Assert.True(login.gameObject.activeSelf);
        Assert.Equal("点击登录查看好友榜", login.buttonLabel.text);
    }

    [Fact]
    public void InvitingARunnerPays250CoinsOncePerFriend() { GameRun.Isolated(Invite); }

    static void Invite()
    {
        GameRun.BootToMainMenu();
        int coins = Save.GetPackData().CoinCount;
        UIManager.GetUI<UIMain>().NaviToInfinite();
        ShowScreen("Unlimit");
        // The endless board lists the player's own row with the invite button when no friend list came.
        InviteBar bar = UIManager.GetUI<UIUnlimit>().board.GetComponentsInChildren<InviteBar>().First(b => b.inviteBtn.gameObject.activeInHierarchy);

        UICamera.Click(bar.inviteBtn.gameObject);
        // The same bar is tapped twice; the sum below allows the 250 coins only once.
        UICamera.Click(bar.inviteBtn.gameObject);

        Assert.Equal(coins + 250, Save.GetPackData().CoinCount);
    }

    [Fact]
    public void RenameSavesALegalNameAndRefusesABannedOne() { GameRun.Isolated(Rename); }

    static void Rename()
    {
        GameRun.BootToMainMenu();
        UIManager.GetUI<UIMain>().NaviToReward();
        ShowScreen("PlayerInfo");
        PlayerInfoUI info = UIManager.GetUI<UIPlayerInfo>().GetComponentInChildren<PlayerInfoUI>();
        info.Edit();
        GameRun.Wait(0.2f);
        UIReNamePop pop = UIManager.GetUI<UIReNamePop>();
        Assert.True(pop.InShowing());

        UICamera.Click(pop.random);
        // The random button fills the input with one of these four names.
        Assert.Contains(pop.input.value, new[] { "小明", "小红", "车神", "飞侠" });

        string old = Save.GetPlayerData().name;
        // Neither of the next two inputs may change the stored name.
        pop.input.value = "fuckracer";
        UICamera.Click(pop.btnConfirm);
        Assert.Equal(old, Save.GetPlayerData().name);
        pop.input.value = "Racer123456";
        UICamera.Click(pop.btnConfirm);
        Assert.Equal(old, Save.GetPlayerData().name);

        pop.input.value = "Racer";
        UICamera.Click(pop.btnConfirm);
        // The wait lets the info panel redraw before its label is read.
        GameRun.Wait(0.2f);
        Assert.Equal("Racer", Save.GetPlayerData().name);
        Assert.Equal("Racer", info.Name.text);
    }

    [Fact]
    public void SettingsSwitchesTurnVoiceAndVibrationOff() { GameRun.Isolated(SettingsSwitches); }

    static void SettingsSwitches()
    {
        GameRun.BootToMainMenu();
        // The top bar's settings button.
        Assert.True(UIChange.top.InShowing());
        UIChange.top.OpenSettingsMenu();
        GameRun.Wait(0.2f);
        UISettings settings = UIManager.GetUI<UISettings>();
        Assert.True(settings.InShowing());

        // Both switches are read back right after their clicks, with no wait, so each click must
        // write the setting at once.
        UICamera.Click(settings.voice.gameObject);
        UICamera.Click(settings.vib.gameObject);

        Assert.False(Save.GetSettingsData().isVoiceOn);
        Assert.False(Save.GetSettingsData().isVibOn);
    }

    [Fact]
    public void MadeUpGiftCodeIsRefused() { GameRun.Isolated(GiftCode); }

    static void GiftCode()
    {
        GameRun.BootToMainMenu();
        int coins = Save.GetPackData().CoinCount;
        Assert.True(UIChange.top.InShowing());
        UIChange.top.OpenSettingsMenu();
        GameRun.Wait(0.2f);
        UIManager.GetUI<UISettings>().OnOpenCDKey_Exchange();
        // UIKeFuPopup is internal to the game.
        UIBase popup = UIManager.GetUIObject("UIKeFuPopup");
        Assert.True(popup.InShowing());

        ((UIInput)popup.GetType().GetField("input").GetValue(popup)).value = "0A12-3456-789B-CD0A";
        UICamera.Click(((UIButton)popup.GetType().GetField("ConformBtn").GetValue(popup)).gameObject);
        // One second for the code to be checked before the save and the popup are read.
        GameRun.Wait(1f);

        Assert.Empty(Save.GetGiftBagData().giftBagList);
        Assert.Equal(coins, Save.GetPackData().CoinCount);
        // The wrong-code popup (MainConfig row 65).
        UIBulletin wrong = UIManager.GetUI<UIBulletin>(false);
        Assert.True(wrong.InShowing());
        Assert.Equal("兑换码错误", wrong.contentLabel.text);
    }

    [Fact]
    public void NewerVersionOnTheCdnOpensTheUpdatePopup() { GameRun.Isolated(VersionUpdate); }

    static void VersionUpdate()
    {
        // This test's CDN serves a newer version than the game's (the start's stand-in serves the same one).
        string data = Path.Combine(Path.GetTempPath(), "game-cdn-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(data, "cdn"));
        // The whole file text, version line and text line, is what the popup's content label must
        // match.
        File.WriteAllText(Path.Combine(data, "cdn", "versionInfo.txt"), "99.0\nFaster cars");
        NoticeServer server = new NoticeServer(data);
        // The previous value is kept so that the finally block restores it and stops the server
        // even when an assertion fails.
        string old = Environment.GetEnvironmentVariable("GAME_CDN_URL");
        Environment.SetEnvironmentVariable("GAME_CDN_URL", server.url + "cdn");
        try
        {
            GameRun.Boot();
            UIUpdateVersion popup = null;
            Assert.True(GameRun.Until(() => UIManager.Instance.m_UIDict != null && (popup = UIManager.GetUI<UIUpdateVersion>(false)) != null && popup.InShowing() && popup.contentLabel.text == "99.0\nFaster cars"));
            // Not a forced update, which is why the popup can be closed and the start goes on.
            Assert.False(MonoSingleton<UpdateManager>.instance.m_isForceUpdate);

            // Closed, the start goes on into the first level.
            UICamera.Click(popup.closeBtn.gameObject);
            Assert.True(GameRun.Until(() => GKManager.CurGKObject() != null));
            Assert.False(FrameLoop.QuitRequested);
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_CDN_URL", old);
            server.Stop();
        }
    }

    [Fact]
    public void QuittingSavesThePlayersData() { GameRun.Isolated(Quitting); }

    static void Quitting()
    {
        GameRun.BootToMainMenu();
        // The checked number includes a change made in this run, not just a fresh save's value.
        Save.GetPackData().Earn(MoneyType.Coin, 1234);
        int coins = Save.GetPackData().CoinCount;

        // Back asks the phone's exit dialog: answered "stay" (3002) the game goes on, answered "quit" (3000) it quits.
        foreach (string answer in new[] { "3002", "3000" })
        {
            // Presets the answer the exit dialog returns on the next Back.
            AndroidJavaObject.ExitResult = answer;
            Input.Hold(KeyCode.Escape);
            GameRun.Wait(0.1f);
            Input.LetGo(KeyCode.Escape);
            GameRun.Wait(0.1f);
            // "Stay" is tried first: its check expects QuitRequested to be false, which it could
            // not show after a quit.
            Assert.Equal(answer == "3000", FrameLoop.QuitRequested);
        }
        string prefs = File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"));
        Assert.Contains("\\u0022CoinCount\\u0022:" + coins, prefs);
    }

    [Fact]
    public void SaveOfAnOlderVersionIsWipedAndThePlayerStartsAnew() { GameRun.Isolated(OldSave); }

    static void OldSave()
    {
        GameRun.Boot(() =>
        {
            // Version 2 is older than the 3 that the other seeded saves use.
            PlayerPrefs.SetInt("SaveVersion", 2);
            PlayerPrefs.SetInt("video", 1);
            PlayerPrefs.SetString("GKData", "{\"f\":0,\"c\":0,\"g\":{\"4010\":{\"a\":1,\"g\":1},\"4011\":{\"a\":1,\"g\":1},\"4019\":{\"a\":1,\"g\":-1}}}");
            PlayerPrefs.Save();
        });

        Assert.True(GameRun.Until(() => GKManager.CurGKObject() != null));
        // The seeded GKData has 4019 active, yet play starts at 4010, so that progress was
        // dropped.
        Assert.Equal(4010, GKManager.CurGKObject().gkId);
        // The wipe writes the current version back.
        Assert.Equal(3, PlayerPrefs.GetInt("SaveVersion"));

        // Holding F1 (a tester's key) wipes the save and the saved announcement.
        Input.Hold(KeyCode.F1);
        GameRun.Wait(0.1f);
        // After F1 the version reads 0, as in an empty save.
        Assert.Equal(0, PlayerPrefs.GetInt("SaveVersion"));
        Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "GongGao.xml")));
    }
}
