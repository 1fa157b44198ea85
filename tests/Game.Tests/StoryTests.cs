using UnityEngine;
using Xunit;

// Stories, dialogue and the tutorial: story 7001 (Story.csv) starts when the main menu shows to a
// player who owns car 9; it talks (StoryAction 7001, then 7003 that ends by itself), then points at the map
// entry (7002, StoryUI 2001).
[Collection("game")]
public class StoryTests
{
    const int StoryId = 7001;

    [Fact]
    public void MainMenuStoryTalksPointsAndIsSaved() { GameRun.Isolated(MainMenuStory); }

    static void MainMenuStory()
    {
        BootToMainMenuOwning(9);

        Assert.True(StoryManager.isRunningTheStory(StoryId));
        UILabel content = TalkBox().transform.FindChild("Content").GetComponent<UILabel>();
        Assert.Equal("恭喜拿到雷霆！", content.text);

        // The line holds for its SleepTime (1 s on the game's timer) before a tap moves it on.
        Tap();
        Assert.Equal("恭喜拿到雷霆！", content.text);
        Assert.True(GameRun.Until(() => DialogueManager.Instance.CanClick, 5f));
        Tap();
        Assert.Equal("开上它去闯关吧。", content.text);
        Tap();
        // The next line is Auto: it ends by itself after its SleepTime (1 s).
        Assert.Equal("闯关入口就在这里。", TalkBox().transform.FindChild("Content").GetComponent<UILabel>().text);
        GameRun.Wait(0.5f);
        Assert.NotNull(TalkBox());
        Assert.True(GameRun.Until(() => TalkBox() == null, 2f));

        // The tip points at the map entry; the player taps it, and after its SleepTime the story ends.
        GameObject map = UIManager.GetUI<UIMain>(false).transform.FindChild("Entrys/Map").gameObject;
        Assert.True(Tutorial.instance.isEnable);
        UICamera.Click(map);
        Assert.True(StoryManager.isRunningTheStory(StoryId));
        Assert.True(GameRun.Until(() => !StoryManager.isRunningTheStory(StoryId), 2f));
        Assert.Equal(1, Save.GetStoryData().GetFinishCount(StoryId));
        Assert.False(Tutorial.instance.isEnable);

        // On to 1-3 (4019): CGManager places its StoryCg car at the first road section's point
        // CGBirth; after the count the level's opening story (7020) moves it to CGPath1.
        RaceTests.PickOnMap(4019);
        RaceTests.StartRace();
        Assert.True(GameRun.Until(() => Save.GetStoryData().GetFinishCount(7020) == 1, 10f));
        Assert.Equal(CgPoint.GetPoint("CGPath1").position, CGManager.GetCGTransform("cg1").position);
    }

    [Fact]
    public void StoryWaitsForItsCondition() { GameRun.Isolated(ConditionNotMet); }

    static void ConditionNotMet()
    {
        GameRun.BootToMainMenu();

        Assert.False(StoryManager.isRunningTheStory(StoryId));
        Assert.Null(DialogueManager.Instance.CurDialogue);
        Assert.False(Tutorial.instance.isEnable);
    }

    [Fact]
    public void FinishedStoryDoesNotRunAgain() { GameRun.Isolated(FinishedBefore); }

    static void FinishedBefore()
    {
        BootToMainMenuOwning(9, () => PlayerPrefs.SetString("StorySave", "{\"finishCounts\":{\"" + StoryId + "\":1}}"));

        Assert.False(StoryManager.isRunningTheStory(StoryId));
        Assert.Null(DialogueManager.Instance.CurDialogue);
        Assert.Equal(1, Save.GetStoryData().GetFinishCount(StoryId));
    }

    // A returning player (as GameRun.BootToMainMenu) who owns car 9 besides the first car 7.
    static void BootToMainMenuOwning(int carId, System.Action save = null)
    {
        GameRun.Boot(() =>
        {
            if (save != null) save();
            PlayerPrefs.SetInt("SaveVersion", 3);
            PlayerPrefs.SetInt("video", 1);
            PlayerPrefs.SetString("GKData", "{\"f\":0,\"c\":0,\"g\":{\"4010\":{\"a\":1,\"g\":1},\"4011\":{\"a\":1,\"g\":1},\"4019\":{\"a\":1,\"g\":-1}}}");
            PlayerPrefs.SetString("CarSave", "{\"unlockedFuncs\":[],\"frags\":{},\"owns\":{\"7\":{\"status\":true,\"pjs\":[null,null,null,null],\"improves\":{},\"id\":7,\"lv\":1},\""
                + carId + "\":{\"status\":true,\"pjs\":[null,null,null,null],\"improves\":{},\"id\":" + carId + ",\"lv\":1}},\"selected\":7,\"ownCount\":2}");
            PlayerPrefs.Save();
        });
        Assert.True(GameRun.Until(() => UIChange.loading == null && UIChange.instance.Cur != null && UIChange.instance.Cur.name == "Main"));
    }

    static GameObject TalkBox()
    {
        DialogueUI box = DialogueManager.Instance.GetDialogueObject().GetComponentInChildren<DialogueUI>();
        return box != null ? box.gameObject : null;
    }

    static void Tap()
    {
        Input.Tap();
        GameRun.Until(() => false, FrameLoop.Step * 2);
    }
}
