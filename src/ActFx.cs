/*
 * Spawns fxCount copies of an Effect table asset under the UI camera, scatters them across the
 * screen and gives each an EfffectDestroy whose DesTime is liveTime. The step finishes after
 * liveTime. Each copy loads asynchronously with its 1-based number passed through, and
 * FinishLoadFx uses that number to place it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActFx : ActionBase 
{
    private List<GameObject> m_FxList;
    public ActFx(int pStoryId, int pIndex, StoryAction pStoryAction, ActionType pActionType)
    {
        Init(pStoryId, pIndex, pStoryAction, pActionType);
        fxId = (int)pStoryAction.Fx[0];
        fxCount = (int)pStoryAction.Fx[1];
        liveTime = pStoryAction.Fx[2];
        rotation = pStoryAction.FxRotation;

        m_FxList = new List<GameObject>();
    }

    public int fxId { get; private set; }

    public float liveTime { get; private set; }

    /// <summary>
    /// 特效个数
    /// </summary>
    public int fxCount { get; private set; }

    public string[] childNmae { get; private set; }

    public Vector3 rotation { get; private set; }

    public override void EntryAction()
    {
        base.EntryAction();

        Effect targetFxItem = CsvTable<Effect>.GetRow(fxId);

        if (targetFxItem == null)
        {
            // An unknown effect id finishes the step at once instead of loading anything.
            FinishAction();
            return;
        }

        for (int i = 0; i < fxCount; i++)
        {
            AssetManager.LoadAsync(this, targetFxItem.AssetPath, FinishLoadFx, 2, i + 1);
        }
    }

    private void FinishLoadFx(AssetResOut pAssetResOut, params object[] pArgs)
    {
        GameObject tmpGo = pAssetResOut.CreateGameObject();
        Transform tmpTr=null;

        // Integer division happens before the float conversion: with fxCount 3 the bands are 333
        // by 166, not 333.3 by 166.6.
        float tmpXDis = 1000 / fxCount;
        float tmpYDis = 500 / fxCount;

        tmpTr = GameObject.Find("UI Root/Camera").transform;

        // Copy n lands in the n-th diagonal band. With fxCount 4, copy 1 gets x between -500 and
        // -250 and y between -250 and -125, while copy 4 gets x between 250 and 500 and y between
        // 125 and 250.
        float x = -500 + (int)pArgs[0] * tmpXDis;
        float y =  -250+ (int)pArgs[0] * tmpYDis;
        float randX = UnityEngine.Random.Range(x - tmpXDis, x);
        float randY = UnityEngine.Random.Range(y - tmpYDis, y);

        Vector3 Pos = new Vector3(randX, randY, 0f);

        tmpGo.transform.parent = tmpTr;
        tmpGo.transform.localPosition = Pos;
        tmpGo.transform.localRotation = Quaternion.Euler(rotation);
        
        EfffectDestroy tmpEffDestory=tmpGo.GetComponent<EfffectDestroy>();
        if(tmpEffDestory==null)
        {
            tmpEffDestory = tmpGo.AddComponent<EfffectDestroy>();
        }
        tmpEffDestory.DesTime = liveTime;

        tmpGo.SetActive(true);

        m_FxList.Add(tmpGo);

        // Called once for each loaded copy, each time with the same liveTime.
        AfterTime(this.liveTime);
    }

    public override void OnAfterTime()
    {
        FinishAction();
    }


}
