/*
 * Keeps the lobby's 3D background. The instance is found in the scene or loaded from the "UI/3DUI"
 * resource. halls maps each HallType to a model id. Preload only picks the current hall. Change
 * hides the previous hall's object and then shows the new one or loads its model, and
 * FinishLoadModel attaches the loaded object to the current hall. The static curBg is shared by
 * these methods and by the static Show. Helper methods cast rays from the main camera to turn
 * screen positions into scene points.
 */
using UnityEngine;

/// <summary>
/// 我也不知道叫啥，但是就是大厅的所谓3D场景
/// </summary>
internal class UI3D : MonoBehaviour {

    private static UI3D mInstance;
    //用来指定三维场景初始朝向的标准点，越靠后的配置代表轿车扫尾线与屏幕接合线越远，注意此空物体须贴有屏幕放置
    public Transform centerPoint;
    public static UI3D instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = GameObject.FindObjectOfType<UI3D>();
            }
            //在资源准备好以后一定不为空
            if (mInstance == null)
            {
                GameObject _instance = AssetManager.LoadRightNow("UI/3DUI", 2).CreateGameObject();
                mInstance = _instance.GetComponent<UI3D>();
            }
            return mInstance;
        }
    }

    //当前场景
    private static HallInfo curBg;

    //不同界面的场景
    public HallInfo[] halls;

    //控制整体旋转
    private bool isRotate;
    public float eulerSpeed = 5;

    //该场景资源的中心点
    Vector3 m_center;

    //图片2D场景
    public GameObject scene2D;

    //相对屏幕呈中心位置的图片偏移点，指的是中心点配置为centerPoint时
    public Transform imgCenter;

    //2D图片背景注册的碰撞盒
    public GameObject bgCol;

    //船的长度大概
    private static float CarWidth = 3;

    /// <summary>
    /// Only the x of the value is used; imgCenter keeps its own y and z.
    /// </summary>
    public Vector3 center
    {
        set
        {
            Vector3 pos = imgCenter.localPosition;
            pos.x = value.x;
            imgCenter.localPosition = pos;
        }
    }

    void Awake()
    {
    }

    /// <summary>
    /// 预加载
    /// </summary>
    /// <param name="type"></param>
    public void Preload(HallType type)
    {
        curBg = GetHall(type);
    }

    public void Change(HallType type)
    {
        // Needs curBg set by Preload or an earlier Change. Loading is asynchronous, so a hall
        // without an object only appears once FinishLoadModel runs.
        if (curBg.type != type)
        {
            if (curBg.obj != null)
                curBg.obj.SetActive(false);
            curBg = GetHall(type);
            if (curBg.obj != null)
            {
                curBg.obj.SetActive(true);
            }
            else
            {
                LoadModelAsync(curBg.modelId);
            }
        }
        else if (curBg.obj != null)
        {
            curBg.obj.SetActive(true);
        }
        else
        {
            LoadModelAsync(curBg.modelId);
        }
    }

    /// <summary>
    /// Returns the first hall of this type, or null if there is none.
    /// </summary>
    private HallInfo GetHall(HallType type)
    {
        for (int i = 0, count = halls.Length; i < count; i++)
        {
            if (halls[i].type == type)
            {
                return halls[i];
            }
        }
        return null;
    }

    private void LoadModelAsync(int modelID)
    {
        string prefabPath = CsvTable<Model>.GetRow(modelID).AssetPath;
        object[] paras = { 1001 };
        AssetManager.LoadAsync(this, prefabPath, FinishLoadModel, -1, paras);
    }

    void FinishLoadModel( AssetResOut pAssetResOut, params object[] pArgs)
    {
        // The loaded object is stored on curBg, the hall is marked to rotate, and UpdateHallCenter
        // places it.
        GameObject prefabGameObject = pAssetResOut.CreateGameObject();
        curBg.obj = prefabGameObject;
        curBg.trans = prefabGameObject.transform;
        isRotate = true;
        UpdateHallCenter();
    }

    //注意点的选择
    public void GetOutsides(out Vector3 sideL, out Vector3 sideR)
    {
        // Rays through the screen's left and right edges at viewport y 0 give the x range, widened
        // by CarWidth on each side; y and z come from centerPoint. Example: hits at x -5 and 5
        // give sideL.x -8 and sideR.x 8.
        Camera cam = Camera.main;
        Vector2 leftTop = new Vector2(0, 0f);
        float left = GetX(leftTop) - CarWidth;

        Vector2 rightTop = new Vector2(1, 0f);
        float right = GetX(rightTop) + CarWidth;

        Vector3 mainPos = centerPoint.position;
        sideL = sideR = mainPos;
        sideL.x = left;
        sideR.x = right;
    }

    //屏幕左边x=0,所以其范围是0~屏幕宽
    static float GetX(Vector2 viewPos)
    {
        return GetPoint(viewPos).x;
    }

    /// <summary>
    /// A ray that hits no collider yields Vector3.zero, so GetX then returns 0.
    /// </summary>
    static Vector3 GetPoint(Vector2 viewPos)
    {
        Camera cam = Camera.main;
        Ray _ray = cam.ViewportPointToRay(viewPos);
        RaycastHit _hit;
        Vector3 _point = Vector3.zero;
        if (Physics.Raycast(_ray, out _hit))
        {
            _point = _hit.point;
        }
        return _point;
    }

    /// <summary>
    /// Turns two UI x positions, measured from the screen centre, into a viewport fraction and
    /// casts a ray there. Example: width 1280, left -200 and right 400 become 440 and 1040, so the
    /// midpoint is 740 and the rate is about 0.578. The hit gives x and y; z comes from
    /// centerPoint.
    /// </summary>
    public Vector3 GetCenter(Transform left, Transform right, float viewPortAdjust = 0)
    {
        float leftX = left.localPosition.x;
        float rightX = right.localPosition.x;
        int width = UIManager.activeWidth;

        rightX += width / 2;
        leftX += width / 2;

        float between = leftX + (rightX - leftX) / 2;
        float rate = between / width;

        //取中点射线落点
        Vector3 v = GetPoint(new Vector2(rate, viewPortAdjust));
        Vector3 pos = centerPoint.position;
        pos.y = v.y;
        pos.x = v.x;
        return pos;
    }

    public static void Show(bool value)
    {
        if(curBg != null && curBg.obj != null)
            curBg.obj.SetActive(value);
    }

    /// <summary>
    /// The hall takes x and z from m_center and keeps its own height.
    /// </summary>
    void UpdateHallCenter()
    {
        if (curBg == null || curBg.obj == null)
        {
            return;
        }
        Vector3 pos = m_center;
        pos.y = curBg.trans.position.y;
        curBg.trans.position = pos;
    }

    /// <summary>
    /// Only the exhibition hall spins, and only once its model is loaded.
    /// </summary>
    void Update()
    {
        if (null != curBg && null != curBg.obj && curBg.type == HallType.Exhibition)
        {
            curBg.trans.Rotate(eulerSpeed * Time.deltaTime * Vector3.up);
        }
    }

    /// <summary>
    /// 是否显示2维场景
    /// </summary>
    /// <param name="value"></param>
    public void Show2DBg(bool value)
    {
        // Along with the 2D scene, this also toggles bgCol and the MouseEffect.
        scene2D.SetActive(value);
        bgCol.SetActive(value);
        MouseEffect.instance.enabled = value;

        //属于背景了，背景不能只clear depth而不给背景，所以任何时候更新都要判断下
        Camera.main.clearFlags = value ? CameraClearFlags.Depth : CameraClearFlags.Skybox;
    }
}

/// <summary>
/// obj and trans stay empty until FinishLoadModel fills them for the current hall.
/// </summary>
[System.Serializable]
public class HallInfo
{
    public HallType type;
    public int modelId;
    [HideInInspector]
    public GameObject obj;
    [HideInInspector]
    public Transform trans;
}
