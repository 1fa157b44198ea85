/*
 * Counts consecutive overtakes of NPC cars and plays the feedback for each one. TryOverTake
 * refuses NPCs in the hit list; otherwise it marks the NPC as overtaken, raises the combo count,
 * plays voice and sound, fires an event, applies a buff and shows a hint. A timer set to
 * Config.LXOverTakeTime resets the count, and each new overtake sets it again. A second timer
 * clears the NPC's flag after 2 seconds. RemoveNearNpc resets the count and blocks an NPC until
 * ResetHitNpcList empties the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class OverTakeData
{
    public int npcId;      //npc标志
    public float lastPoint; //上次超车时间

    public OverTakeData(int pNpcId)
    {
        npcId = pNpcId;
        lastPoint = 0f;
    }
}
public class OverTakeCar
{
    private static int overTakeCount = 0;
    private static List<int> removeList = new List<int>();
    private static Dictionary<int, OverTakeData> lockNpcDict = new Dictionary<int, OverTakeData>();
    private static List<int> hitNpcIdList = new List<int>();
    public static void ResetOverTake()
    {
    }

    public static void NearCar(int pNpcId)
    {
    }

    public static bool TryOverTake(int pNpcId)
    {
        // NPCs added by RemoveNearNpc cannot be overtaken until the list is cleared.
        if (hitNpcIdList.Contains(pNpcId) == true)
        {
            return false;
        }

        //超车成功
        NPCObject tTmpNpc = NPCManager.GetNpcObject(pNpcId);    //Npc对象
        if (tTmpNpc != null)
        {
            tTmpNpc.beOverTake = true;
        }
        // Incremented first, so the first overtake in a chain reports 1.
        overTakeCount++;
        GKInfo.AddOverTake(overTakeCount);
        GirlVoiceControl.instance.Speak(GirlVoiceType.OverTake);
        AudioManager.Instance.PlayAudio(215);

        EventManager.TriggerEvent(EventKey.OverTake, false, overTakeCount);
        BuffManager.Instnace.UseBuff(Config.OverTakeBuff);

        //相机镜头的转换
        float npcPosX = Camera.main.WorldToScreenPoint(PlayerManager.GetPlayer().CarBody.transform.position).x;
        // Uses the player car's screen x; example: a screen width of 1000 and x of 600 give
        // 600/1000/2 = 0.3.
        float overPlace = npcPosX / Screen.width / 2;
        UIManager.GetUI<UIGame>(true).otHint.Show(overTakeCount, overPlace);
        // Removing before adding keeps only the newest reset timer, so the chain lasts as long as
        // overtakes keep coming.
        TimeManager.RemoveTimeBack(ResetCount);
        TimeManager.AddTimeBack(ResetCount, 0f, Config.LXOverTakeTime, 1);
        // pNpcId is passed along so ResetBeOverTake can read it from pArgs[0].
        TimeManager.AddTimeBack(ResetBeOverTake, 0f, 2f, 1, pNpcId);

        return true;
    }

    private static void ResetCount(object[] pArgs)
    {
        overTakeCount = 0;
    }

    public static void ResetBeOverTake(object[] pArgs)
    {
        int npcId = (int)pArgs[0];
        NPCObject tNpcObj = NPCManager.GetNpcObject(npcId);
        // The NPC may be gone after 2 seconds, hence the null check.
        if (tNpcObj != null)
        {
            tNpcObj.beOverTake = false;
        }

    }

    public static void RemoveNearNpc(int pNpcId)
    {
        overTakeCount = 0;
        // An id can be added more than once; Contains still matches it, and the whole list is
        // cleared at once.
        hitNpcIdList.Add(pNpcId);
        TimeManager.AddTimeBack(ResetHitNpcList, 0f, 0.5f, 1);


    }

    private static void ResetHitNpcList(object[] pArgs)
    {
        hitNpcIdList.Clear();
    }



}
