using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Job 1, the overtake level: the traffic on the road, passing it, and the level's result.
[Collection("game")]
public class TrafficTests
{
    // A player who has passed 4019, with the overtake challenge 4020 open.
    static void BootBeforeTheOvertakeLevel()
    {
        GameRun.Boot(() =>
        {
            PlayerPrefs.SetInt("SaveVersion", 3);
            PlayerPrefs.SetInt("video", 1);
            PlayerPrefs.SetString("GKData", "{\"f\":0,\"c\":0,\"g\":{\"4010\":{\"a\":1,\"g\":1},\"4011\":{\"a\":1,\"g\":1},\"4019\":{\"a\":1,\"g\":1},\"4020\":{\"a\":1,\"g\":-1,\"r\":[]}}}");
            PlayerPrefs.Save();
        });
        Assert.True(GameRun.Until(() => UIChange.loading == null && UIChange.instance.Cur != null && UIChange.instance.Cur.name == "Main"));
    }

    static List<Transform> OverTakeBoxes(Transform car)
    {
        List<Transform> boxes = new List<Transform>();
        ToolDispose.GetChilds(car, CarConst.OverTakeBox, ref boxes);
        return boxes;
    }

    // The car's highest speed in the last drive.
    static float topSpeed;

    // The road marks the car has reached since the last one passed; returns the last one's length.
    internal static float PassRoadMarks(GameObject body, float passed)
    {
        List<ScenePoint> marks = new List<ScenePoint>(GameObject.Find("SceneRoot").GetComponentsInChildren<ScenePoint>());
        marks.Sort((a, b) => a.RoadLen.CompareTo(b.RoadLen));
        foreach (ScenePoint mark in marks)
        {
            if (mark.RoadLen > passed && mark.transform.position.z <= body.transform.position.z)
            {
                body.SendMessage("OnTriggerEnter", mark.collider);
                passed = mark.RoadLen;
            }
        }
        return passed;
    }

    // The stand-in has no physics: the test sends what the car's collider meets as the car moves
    // down the (straight) road: each road mark it reaches (a trigger), the overtake box of each
    // traffic car it draws level with (a collision), and the finish line's prop at the end.
    // Returns the number of traffic cars passed.
    internal static int DriveThroughTheTraffic(float seconds)
    {
        GameObject body = PlayerManager.GetPlayer().CarBody;
        float passed = -1;
        HashSet<int> overtaken = new HashSet<int>();
        bool finished = false;
        topSpeed = 0;
        Assert.True(GameRun.Until(() =>
        {
            float z = body.transform.position.z;
            topSpeed = Mathf.Max(topSpeed, PlayerManager.GetPlayer().GetRoleSpeed());
            passed = PassRoadMarks(body, passed);
            foreach (ObjectData car in Object.FindObjectsOfType<ObjectData>())
            {
                NPCObject npc = car.objectType == ObjectType.NPC ? NPCManager.GetNpcObject(car.objectId) : null;
                if (npc == null || npc.IsActor || !npc.InShow() || overtaken.Contains(car.objectId) || car.transform.position.z > z) continue;
                foreach (Transform box in OverTakeBoxes(car.transform))
                    if (box.gameObject.activeInHierarchy) body.SendMessage("OnCollisionEnter", new Collision(box.gameObject));
                overtaken.Add(car.objectId);
            }
            foreach (PropObject prop in GameObject.Find("PropBirthMgr").GetComponentsInChildren<PropObject>())
            {
                if (prop.Type != PickUpHandleType.FinishLine || prop.transform.position.z > z) continue;
                body.SendMessage("OnCollisionEnter", new Collision(prop.gameObject));
                finished = true;
            }
            return finished;
        }, seconds));
        return overtaken.Count;
    }

    [Fact]
    public void OvertakeLevelWonOnNitroByPassingTheTrafficGetsItsCupAndUnlocksTheNextLevel() { GameRun.Isolated(OvertakeLevelWon); }

    static void OvertakeLevelWon()
    {
        BootBeforeTheOvertakeLevel();
        PackData pack = Save.GetPackData();
        pack.CoinCount = 1000;
        RaceTests.PickOnMap(4020);
        RaceTests.StartRace();
        Assert.Equal(GKType.overtake, GKManager.CurGKObject().gkType);

        // NpcBirthGroup 1: traffic placed on the road ahead of the car.
        Assert.True(GameRun.Until(() => NPCManager.FarNpcObject() != null, 5));
        Assert.True(NPCManager.FarNpcObject().NpcModel.transform.position.z > PlayerManager.GetPlayer().CarBody.transform.position.z + 50);

        // The nitro gauge is empty: its button offers a refill for 100 coins (Config.DanQiRule),
        // then fires the nitro (buff 2): the car's top speed goes up by half.
        DanQiBtn nitro = Object.FindObjectOfType<DanQiBtn>();
        UICamera.Click(nitro.btn.gameObject);
        Assert.True(GameRun.Until(() => UIManager.GetUI<UIDialog>(false) != null && UIManager.GetUI<UIDialog>(false).InShowing(), 5));
        UICamera.Click(UIManager.GetUI<UIDialog>(false).btnYes.gameObject);
        Assert.Equal(900, pack.CoinCount);
        Assert.True(NitrogenMgr.Instance.CanUse());
        UICamera.Click(nitro.btn.gameObject);
        Assert.True(NitrogenMgr.Instance.GetIsNitrogen());

        // Each car passed counts one (Level 4020: pass 2, silver 3, gold 4).
        int passedCars = DriveThroughTheTraffic(60);
        Assert.True(passedCars >= 2);
        Assert.True(topSpeed > 1.4f * PlayerInfo.maxSpeed / 3.6f);
        UIBase success = null;
        Assert.True(GameRun.Until(() => (success = UIManager.GetUIObject("UISettleSuccess", false)) != null && success.InShowing(), 10));
        GKRewardLevel cup = passedCars >= 4 ? GKRewardLevel.gold : passedCars == 3 ? GKRewardLevel.silver : GKRewardLevel.copper;
        Assert.Equal(cup, Save.GetGKData().GetSaveData(4020).GetGKRLevel());
        Assert.True(Save.GetGKData().GetSaveData(4101).GetActive());

        // "Continue" goes back to the map; the save on the device holds the cup and the unlock.
        UICamera.Click(((UISettleSuccess)success).btnContinue.gameObject);
        Assert.True(GameRun.Until(() => UIChange.instance.Cur != null && UIChange.instance.Cur.name == "Chapters" && UIManager.GetUI<UIMap>(true).InShowing(), 20));
        GKData saved = JsonManager.StringToObject<GKData>(PlayerPrefs.GetString("GKData"));
        Assert.Equal(cup, saved.g["4020"].g);
        Assert.Equal(1, saved.g["4101"].a);
    }

    // A coin on the road: the car's collider meets it and the race's coin count goes up.
    [Fact]
    public void CoinOnTheRoadPickedUpAddsToTheRaceCoins() { GameRun.Isolated(CoinPickedUp); }

    static void CoinPickedUp()
    {
        RaceTests.PickLevel(4019);
        RaceTests.StartRace();

        // PropBirthGroup 1 lays a coin (CSVProp 1013, 10 coins) on the road as it is built.
        GameObject body = PlayerManager.GetPlayer().CarBody;
        float passed = -1;
        PropObject coin = null;
        Assert.True(GameRun.Until(() =>
        {
            passed = PassRoadMarks(body, passed);
            coin = System.Array.Find(GameObject.Find("PropBirthMgr").GetComponentsInChildren<PropObject>(), p => p.Type == PickUpHandleType.Coin);
            return coin != null;
        }, 20));
        Assert.Equal(0, PackManager.Coin);
        body.SendMessage("OnCollisionEnter", new Collision(coin.gameObject));
        Assert.Equal(10, PackManager.Coin);
        Assert.Equal(10, GKInfo.coinCount);
    }
}
