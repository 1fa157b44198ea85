/*
 * Loads one effect prefab asynchronously through AssetManager, by asset path or by an Effect table
 * row id, and creates it under a parent in FinishLoad or FinishLoadAutoKill. Calls made before the
 * object exists are stored in isDestroy, isHide and pos, and the finish callbacks apply them right
 * after the object is created. Once fxObj is set, the same calls act on it directly. Each LoadFx
 * call resets isDestroy and isHide, so a pending hide or destroy request for a load has to come
 * after that LoadFx call. The remaining setters only act once fxObj exists.
 */
using UnityEngine;

public class FxLoder
{
    /// <summary>
    /// Created by the finish callback; null until the asynchronous load completes.
    /// </summary>
    GameObject fxObj;
    /// <summary>
    /// Set by DestroyFx while nothing is loaded yet; the finish callback then destroys the new
    /// object.
    /// </summary>
    bool isDestroy;
    /// <summary>
    /// True means the loaded object keeps its requested active state; SetFxObjActive(false) before
    /// the load ends makes it false, and the finish callback then deactivates the object.
    /// </summary>
    bool isHide;
    /// <summary>
    /// Pending world position; zero also means "none", so a pending position of exactly
    /// Vector3.zero is never applied.
    /// </summary>
    Vector3 pos = Vector3.zero;
    /// <summary>
    /// Set only by the id overloads; the path overload leaves the previous value.
    /// </summary>
    int fxId;

    public int FxId
    {
        get
        {
            return fxId;
        }
    }

    public GameObject FxObj
    {
        get
        {
            return fxObj;
        }
    }

    /// <summary>
    /// The arguments after the numeric constant come back to FinishLoad as pArgs in the same order:
    /// parent at index 0, active at index 1.
    /// </summary>
    public void LoadFx(string path, Transform parent, bool active = true)
    {
        isDestroy = false;
        isHide = true;
        AssetManager.LoadAsync(this, path, new LoadCallBack(FinishLoad), 2, parent, active);
    }

    public void LoadFx(int fxId, Transform parent, bool active = true)
    {
        isDestroy = false;
        isHide = true;
        // Id 0 returns before anything is loaded, after isDestroy and isHide have already been
        // reset.
        if (fxId == 0)
        {
            return;
        }
        this.fxId = fxId;
        if (FxIsNull(this.fxId))
        {
            return;
        }
        // FxIsNull has already confirmed that the Effect row exists, so its AssetPath can be read.
        string path = CsvTable<Effect>.GetRow(fxId).AssetPath;
        AssetManager.LoadAsync(this, path, new LoadCallBack(FinishLoad), 2, parent, active);
    }

    public void LoadFx(int fxId, Transform parent, float time, bool active = true)
    {
        isDestroy = false;
        isHide = true;
        if (fxId == 0)
        {
            return;
        }
        this.fxId = fxId;
        if (FxIsNull(this.fxId))
        {
            return;
        }
        string path = CsvTable<Effect>.GetRow(fxId).AssetPath;
        // Here pArgs are parent, time and active, which FinishLoadAutoKill reads at indexes 0, 1
        // and 2.
        AssetManager.LoadAsync(this, path, new LoadCallBack(FinishLoadAutoKill), 2, parent, time, active);
    }

    /// <summary>
    /// 特效数据是否不存在
    /// </summary>
    /// <param name="pFxId"></param>
    /// <returns>找不到数据返回真</returns>
    bool FxIsNull(int pFxId)
    {
        // Checks the fxId field, which every caller sets to the same value just before the call.
        if (CsvTable<Effect>.GetRow(fxId) == null)
        {
            Debug.LogError("找不到特效数据,FXId:" + fxId.ToString());
            return true;
        }
        return false;
    }

    public void FinishLoad(AssetResOut pAssetResout, params object[] pArgs)
    {
        fxObj = pAssetResout.CreateGameObject();
        Transform parent = (Transform)pArgs[0];
		// The parent is applied only when it is a live Transform; otherwise the object stays at
		// the scene root and the local values below act as world values.
		if(parent)
		{
			fxObj.transform.parent = parent;
		}
        fxObj.transform.localPosition = Vector3.zero;
        fxObj.transform.localScale = Vector3.one;
        fxObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
		fxObj.SetActive((bool)pArgs[1]);
		
        // Pending requests are applied after the requested active state, so a deactivate request
        // made during loading overrides active=true.
        if (isDestroy)
        {
            Object.Destroy(fxObj);
        }
        if (!isHide)
        {
            fxObj.SetActive(false);
        }
        // Example: SetFxVector3((3,0,5)) during loading places the object at world (3,0,5) here,
        // then pos is cleared so the value is used once.
        if (pos != Vector3.zero)
        {
            fxObj.transform.position = pos;
            pos = Vector3.zero;
        }
    }

	public void FinishLoadAutoKill(AssetResOut pAssetResout, params object[] pArgs)
	{
		fxObj = pAssetResout.CreateGameObject();
		if(fxObj == null)
		{
			Debug.LogError("fx model is null, path:" + pAssetResout.assetPath);
		}
		Transform parent = (Transform)pArgs[0];
		if(parent)
		{
			fxObj.transform.parent = parent;
		}
		fxObj.transform.localPosition = Vector3.zero;
		fxObj.transform.localScale = Vector3.one;
		fxObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
		// pArgs[1] is the lifetime given to EfffectDestroy through DesTime.
		fxObj.AddComponent<EfffectDestroy>().DesTime = (float)pArgs[1];
		fxObj.SetActive((bool)pArgs[2]);

		if (isDestroy)
		{
			Object.Destroy(fxObj);
		}
		if (!isHide)
		{
			fxObj.SetActive(false);
		}
		if (pos != Vector3.zero)
		{
			fxObj.transform.position = pos;
			pos = Vector3.zero;
		}
	}

    /// <summary>
    /// While the load is pending only the request is stored, and only false changes anything later,
    /// since true matches what LoadFx set.
    /// </summary>
    public void SetFxObjActive(bool b)
    {
        if (fxObj)
        {
            fxObj.SetActive(b);
        }
        else
        {
            isHide = b;
        }
    }

    /// <summary>
    /// 销毁未加载完毕的特效.(销毁预设体)
    /// </summary>
    public void DestroyFx()
    {
        // If the load is still pending, destruction is deferred to the finish callback through
        // isDestroy.
        if (fxObj)
        {
            Object.Destroy(fxObj);
        }
        else
        {
            isDestroy = true;
        }
    }
    /// <summary>
    /// 设置未加载完毕的特效位置.(设置预设体,场景内拖拽).
    /// </summary>
    /// <param name="vec"></param>
    public void SetFxVector3(Vector3 vec)
    {
        // Sets a world position; while loading, the value waits in pos.
        if (fxObj)
        {
            fxObj.transform.position = vec;
        }
        else
        {
            pos = vec;
        }
    }

    public void SexFxLocalVector3(Vector3 vec)
    {
        // Unlike SetFxVector3, nothing is stored while the load is pending, so a call made before
        // the object exists has no effect.
        if (fxObj)
        {
            fxObj.transform.localPosition = vec;
        }
    }
    public void SetLocalPoint()
    {
        if (fxObj)
        {
            // Sets local z to 0 and keeps x and y.
            fxObj.transform.localPosition = new Vector3(fxObj.transform.localPosition.x, fxObj.transform.localPosition.y, 0);
        }
    }

    public void BreakParent()
    {
        if (fxObj)
        {
            fxObj.transform.parent = null;
        }
    }

    public void SetParent(Transform parent)
    {
        if (fxObj)
        {
            // Unity keeps the world pose when the parent changes; localPosition is then zeroed, so
            // the effect moves to the new parent's origin.
            fxObj.transform.parent = null;
            fxObj.transform.parent = parent;
            fxObj.transform.localPosition = Vector3.zero;
        }
    }
}
