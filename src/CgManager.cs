/*
 * Single instance that loads and tracks a cut-scene's objects by id. LoadCGObjs takes a queue of
 * CGObjectData and loads the entries one at a time. Each asset callback creates a CgObject, places
 * it at its birth point, registers it and starts the next load. When the queue is empty,
 * NPCBirthMgr.CheckLoadNpc is called. ClearCG releases every object, destroys the tracked
 * unparented objects and listeners, stops dialogue and hides the fade overlay and skip button.
 * Init must run before any static method, because it creates the dictionary and the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CGManager : ManagerBase
{
    public static readonly CGManager Instance = new CGManager();

    private Dictionary<string, CgObject> m_CGObjDict;
    private List<CGObjectData> m_CGObjDataList;
    private List<UnityEngine.GameObject> m_NotPraneList; 

    private bool m_InCG = false;

    /// <summary>
    /// Init also creates the fade overlay and hides it at once.
    /// </summary>
    public override void Init()
    {
        base.Init();

        m_CGObjDict = new Dictionary<string, CgObject>();
        m_NotPraneList = new List<GameObject>();
        FadeManager.m_Fade = FadeManager.CreateFadeObj();
        FadeManager.HitFadeObj();
    }

    /// <summary>
    /// 加载cg
    /// </summary>
    /// <param name="pCGObjDataList"></param>
    public static void LoadCGObjs(List<CGObjectData> pCGObjDataList)
    {
        // m_InCG is set before loading, so objects passed to AddToNotParent during the CG are kept
        // rather than destroyed.
        Instance.m_InCG = true;
        Instance.m_CGObjDataList = pCGObjDataList;
        Instance.TryLoadCGObj();
    }

    /// <summary>
    /// 获取cg对象
    /// </summary>
    /// <param name="pCgObjId"></param>
    /// <returns></returns>
    public static CgObject GetCGObject(string pCgObjId)
    {
        CgObject cgobj = null;
        // A missing id leaves cgobj null. A null id makes the Dictionary throw.
        Instance.m_CGObjDict.TryGetValue(pCgObjId, out cgobj);

        return cgobj;
    }

    /// <summary>
    /// 获取cg的transform
    /// </summary>
    /// <param name="pCgObjId"></param>
    /// <returns></returns>
    public static Transform GetCGTransform(string pCgObjId)
    {
        CgObject cgobj = null;
        Instance.m_CGObjDict.TryGetValue(pCgObjId, out cgobj);

        return cgobj != null ? cgobj.GetCGTransform() : null;
    }

    /// <summary>
    /// 销毁cg对象
    /// </summary>
    /// <param name="pCgObjId"></param>
    public static void DeleCGObject(string pCgObjId)
    {
        CgObject cgobj = null;
        // An unknown id does nothing.
        if (Instance.m_CGObjDict.TryGetValue(pCgObjId, out cgobj))
        {
            cgobj.Release();
            Instance.m_CGObjDict.Remove(pCgObjId);
        }
    }

    /// <summary>
    /// 清除所有的Cg
    /// </summary>
    public static void ClearCG()
    {
        Instance.m_InCG = false;

        // Objects are released inside the loop and removed only afterwards by Clear, because
        // changing a Dictionary while enumerating it throws.
        foreach (var cgobj in Instance.m_CGObjDict.Values)
        {
            cgobj.Release();
        }
        Instance.m_CGObjDict.Clear();
        CgPoint.ClearPoint();

        // The finally clears the list even if a destroy throws, but the exception still skips the
        // cleanup steps below.
        try
        {
            foreach (var obj in Instance.m_NotPraneList)
            {
                GameObject.DestroyObject(obj);
            }
        }
        finally
        {
            Instance.m_NotPraneList.Clear();
        }

        CgObjectManager.Release();
        
        DialogueManager.Instance.StopCurrentDialogue(true);

        FadeManager.HitFadeObj();

        CgDispose.SetSkipActive(false);
    }

    /// <summary>
    /// 根据Id获取Transform
    /// </summary>
    /// <param name="pId"></param>
    /// <returns></returns>
    public static Transform GetTransform(string pId)
    {
        Transform trans = null;

        // Ids starting with "CG" in any letter case, such as "cg_01", are looked up as points
        // first. Any id with no point falls back to a loaded object.
        if (pId.ToUpper().StartsWith("CG"))
        {
            trans = CgPoint.GetPoint(pId);
        }

        if (trans == null)
            trans = GetCGTransform(pId);

        return trans;
    }

    /// <summary>
    /// 将GameObject添加到不在父集列表,用于在cg完毕时删除
    /// </summary>
    /// <param name="pObj"></param>
    public static void AddToNotParent(GameObject pObj)
    {
        // Outside a CG the object is destroyed right away. Inside one it is kept until ClearCG,
        // and the same object is added only once.
        if (pObj == null)
            return;

        if (!Instance.m_InCG)
        {
            GameObject.DestroyObject(pObj);
            return;
        }

        if (!Instance.m_NotPraneList.Contains(pObj))
        {
            Instance.m_NotPraneList.Add(pObj);
        }
    }

    /// <summary>
    /// 尝试创建游戏对象
    /// </summary>
    private void TryLoadCGObj()
    {
        // An empty queue ends the chain and hands control to NPC loading.
        if (Instance.m_CGObjDataList.Count <= 0)
        {
            NPCBirthMgr.CheckLoadNpc(null);
            return;
        }

        // Entries are removed from the caller's list itself, so that list is empty once loading
        // finishes.
        CGObjectData objInfo = Instance.m_CGObjDataList[0];
        Instance.m_CGObjDataList.RemoveAt(0);

        // An entry whose model id has no row is skipped, and the next entry is tried at once.
        Model model = CsvTable<Model>.GetRow(objInfo.modelId);
        if (model == null)
        {
            Instance.TryLoadCGObj();
            return;
        }

        // objInfo comes back to the callback as pArgs[0].
        AssetManager.LoadAsync(Instance, model.AssetPath, LoadCGObjCallBack, 2, objInfo);
    }

    /// <summary>
    /// 加载cg对象的回调
    /// </summary>
    private static void LoadCGObjCallBack(AssetResOut pAssetResout, object[] pArgs)
    {
        var objInfo = (CGObjectData)pArgs[0];

        // A duplicate id logs an error and drops the loaded asset, and loading still continues.
        if (Instance.m_CGObjDict.ContainsKey(objInfo.cgObjId))
        {
            ToolLog.LogError(LogUser.All, new object[] { "cgObjId has exist of ", objInfo.cgObjId });
        }
        else
        {
            var cgObj = new CgObject(objInfo);
            Transform objTran = CgPoint.GetPoint(objInfo.birthPoint);
            // A missing birth point is only logged. SetModel still receives the null transform.
            if (objTran == null)
            {
                Debug.Log("birth is null of " + pAssetResout.assetPath + ", " + objInfo.birthPoint);
            }
            cgObj.SetModel(pAssetResout.CreateGameObject(),objTran);
            cgObj.SetRotation(objInfo.rotation);
            Instance.m_CGObjDict.Add(objInfo.cgObjId, cgObj);
        }

        // The next load starts from this callback, so only one asset load is pending at a time.
        Instance.TryLoadCGObj();
    }
}
