/*
 * Loads, replaces and wires up the control layout for a given OperateType. Load skips a request
 * for the type already shown. Otherwise it unbinds and destroys the current Operate and starts a
 * coroutine that loads the prefab asynchronously and adds it under the game UI. The coroutine then
 * calls OnLoad, binds the drift, nitrogen and move handlers and stretches the layout's widget to
 * the enclosing panel. Between the start of a replacement and the end of the coroutine op is null,
 * so techBtn and BanBuff need loading to have finished.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 操作界面管理类，事件导向的方式来加载，处理操作界面的布局和逻辑
/// 1. 操作界面的加载，销毁和替换
/// 2. 监听玩家点击操作
/// 3. 布置操作界面
/// </summary>
public class OperateManager : MonoBehaviour
{
    /// <summary>
    /// 其下包含所有操作界面的信息
    /// 在此list中根据type获得操作界面漆黑的prefabpath
    /// </summary>
    public OperateInfo[] infos;

    /// <summary>
    /// 当前的操作界面
    /// </summary>
    public Operate op { get; private set; }

    /// <summary>
    /// 当前的操作界面类型
    /// </summary>
    private OperateType curType;

    public UIButton techBtn { get { return op.tech.btn; } }

    /// <summary>
    /// 是否正在加载操作界面
    /// </summary>
    private bool loading;

    public void Load(OperateType type)
    {
        OperateInfo info = null;
        var isLoaded = op != null;
        var isChange = isLoaded && curType != type;
        // This returns only when a layout is loaded and the type is unchanged; with none loaded,
        // or with a different type, loading goes on.
        if(!(!isLoaded || isChange))
        {
            //已经加载，且类型相同
            return;
        }
        GetInfo(type, out info);
        if(info != null)
        {
            if (isLoaded)
            {
                DisBind();
                Destroy(op.gameObject);
                op = null;
                //如果已经加载了，这是替换操作界面
            }
            
            curType = type;
            StartCoroutine(Load(info.path));
            loading = true;
        }
    }

    /// <summary>
    /// 根据类型设置检查查找具体的信息，如果类型没有对应的实例，返回默认的
    /// </summary>
    private void GetInfo(OperateType type, out OperateInfo info)
    {
        // An unknown type falls back to the first entry of infos.
        info = infos[0];
        foreach (var item in infos)
        {
            if(item.type == type)
            {
                info = item;
                break;
            }
        }
    }

    /// <summary>
    /// 解除绑定监听的事件
    /// </summary>
    private void DisBind()
    {
        op.OnDanQi -= OnPressDanQi;
        op.OnDrift -= OnPressDrift;
        op.move.onPressed -= OnMove;
    }

    private void Bind()
    {
        op.OnDanQi += OnPressDanQi;
        op.OnDrift += OnPressDrift;
        op.move.onPressed += OnMove;
    }

    private void OnMove(MoveType type, bool value)
    {
        if(value)
        {
            // Pressing a direction starts horizontal movement and releasing it ends that movement.
            PlayerManager.EnterHorMove(type);
        }
        else
        {
            PlayerManager.LevelHorMove(type);
        }
    }

    /// <summary>
    /// 绑定的按钮事件
    /// </summary>
    /// <param name="value"></param>
    private void OnPressDanQi(bool value)
    {
    }

    private void OnPressDrift(bool value)
    {
    }

    private IEnumerator Load(string path)
    {
        var request = Resources.LoadAsync(path);
        yield return request;

        var parent = UIManager.GetUI<UIGame>().gameObject;
        var obj = parent.AddChild(request.asset as GameObject);
        op = obj.GetComponent<Operate>();
        // Bind attaches the manager's handlers to the delegates that the forwarding set up in
        // OnLoad calls.
        op.OnLoad();
        Bind();

        UIGlobal.AddChild(obj.transform, transform);
        obj.SetActive(true);
        loading = false;
        //根据操作界面摆放
        var widget = op.GetComponent<UIWidget>();
        if(widget != null)
        {
            var panel = gameObject.FindInParents<UIPanel>();
            widget.width = (int)panel.width;
            widget.height = (int)panel.height;
        }
    }

    void Awake() {  }

    /// <summary>
    /// 设置是否禁用操作
    /// </summary>
    /// <param name="value"></param>
    public void BanBuff(bool value)
    {
        op.BanBuff(value);
    }
}
