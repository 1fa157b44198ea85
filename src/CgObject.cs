/*
 * Wraps one CG actor built from a CGObjectData row and the model loaded for it. SetModel runs once
 * the model exists: it places the model at the birth point and adds the data tag, head, event
 * collider, wheels and effect, some of them loaded asynchronously. SetAnimPathObj then either
 * binds a CameraPathAnimator that moves the model along a path, driven by AnimStart, AnimPuase and
 * AnimStop, or jumps the model to the path transform and reports the move finished. PlayCarFly
 * plays a hit animation whose callback deletes the actor through CGManager, and Release destroys
 * the model.
 */
using UnityEngine;

public class CgObject
{
    /// <summary>
    /// CG物体ID
    /// </summary>
    public string CgObjId { get; private set; }

    /// <summary>
    /// 模型ID
    /// </summary>
    public int ModelId { get; private set; }

	//模型
	public GameObject m_CgOjbMod{ get; set;}
	/// <summary>
	/// Decides which parts SetModel adds: Role gets CgEvent and a Rigidbody, and both Npc and Role
	/// get a CarWheel and can use PlayCarFly.
	/// </summary>
	public CgType m_cgType;

    /// <summary>
    /// 用于制作CG的轮子
    /// </summary>
    private CarWheel m_CarWheel;

    /// <summary>
    /// 动作数据
    /// </summary>
    private ActCgMove m_ActCGMove { get; set; }

    /// <summary>
    /// 位置移动脚本
    /// </summary>
    private CameraPathAnimator m_CameraPathAnimator { get; set; }

    //头像
    private string headPath;

    //fx接口信息
    private string m_FxInfo;
    /// <summary>
    /// Effect instance created by FinishLoadFx; PlayCarFly activates it if it started hidden.
    /// </summary>
    private GameObject m_FxMod;

    /// <summary>
    ///CG物体
    /// </summary>
    /// <param name="pCgObjData"></param>
    public CgObject(CGObjectData pCgObjData)
    {
        CgObjId = pCgObjData.cgObjId;
        ModelId = pCgObjData.modelId;
        m_cgType = (CgType)pCgObjData.cgObjType;
        headPath = pCgObjData.headPath;
        m_FxInfo = pCgObjData.cgObjFxInfo;
    }

    /// <summary>
    /// 加载模型成功后给目标属性赋值接口
    /// </summary>
    /// <param name="pGameObj">模型对象</param>
    /// <param name="pBirthPoint"></param>
    public void SetModel(GameObject pGameObj, Transform pBirthPoint)
    {
		// The reference is stored before the null check, so a null model clears m_CgOjbMod, skips
		// the setup below, and makes later calls return early.
		m_CgOjbMod = pGameObj;

		if (m_CgOjbMod == null)
		{
            return;
		}

        //隐藏车上的碰撞盒
        CarDispose.ShowOverTakeBox(m_CgOjbMod, false);

        Vector3 pScale = Vector3.one;
        m_CgOjbMod.transform.localScale = pScale;

        // Birth placement passes pNotice false, so no story action is reported finished.
        SetPoint(pBirthPoint, false);

        SetData();
        SetHead();
        SetEvent();
        SetWheel();
        SetCGFx();
    }

    /// <summary>
    /// 设置模型旋转
    /// </summary>
    /// <param name="pRotation"></param>
    public void SetRotation(Vector3 pRotation)
    {
        // A zero vector means no rotation is wanted. The rotation goes on the first child, leaving
        // the root free to follow points and paths; GetChild(0) requires at least one child.
        if (m_CgOjbMod == null || Vector3.zero.Equals(pRotation))
        {
            return;
        }

        GameObject pObject = m_CgOjbMod.transform.GetChild(0).gameObject;
        if (pObject != null)
        {
            pObject.transform.localRotation = Quaternion.Euler(pRotation);
        }
    }

    /// <summary>
    /// 设置模型的位置
    /// </summary>
    /// <param name="pTransform">The p transform.</param>
    public void SetPoint(Transform pTransform, bool pNotice = true)
    {
        if (!m_CgOjbMod || !pTransform)
        {
            return;
        }

		// Both the model and pTransform are checked above.
		m_CgOjbMod.transform.position = pTransform.position;
        m_CgOjbMod.transform.rotation = pTransform.rotation;
        
        //让上一个动作完成
        if (pNotice)
        {
            // Reports the stored move action as finished to StoryManager; this is how an instant
            // jump completes a move.
            StoryManager.FinishAction(m_ActCGMove, 0);
        }
    }

    /// <summary>
    /// 设置动画路径物体
    /// </summary>
    public void SetAnimPathObj(ActCgMove pMoveData)
    {
        // The action is stored first so SetPoint can report it if the model jumps instead of
        // following a path.
        m_ActCGMove = pMoveData;

        Transform pMoveTransform = pMoveData.MovePathTransform;
        CameraPath pCameraPath = pMoveTransform.GetComponentInChildren<CameraPath>();

        // A path is used only when a CameraPath lies under the move transform and the model
        // exists; otherwise the model jumps to the move transform.
        if (pCameraPath && m_CgOjbMod)
        {
            m_CameraPathAnimator = pMoveTransform.GetComponentInChildren<CameraPathAnimator>();
            if (m_CameraPathAnimator == null)
            {
				// If no animator exists, one is added to the first-level child; if that child is
				// missing, the actor jumps to the transform as it does without a path.
				GameObject pCameraObj = pMoveTransform.childCount > 0 ? ToolDispose.FirstChildLevel(pMoveTransform.gameObject, 1) : null;
                if (pCameraObj != null)
                {
                    m_CameraPathAnimator = pCameraObj.AddComponent<CameraPathAnimator>();
                }
                else
                {
                    SetPoint(pMoveTransform, true);
                    return;
                }
            }
            // The animator moves the model's root, turns it to face along the path, and runs at
            // the action's speed.
            m_CameraPathAnimator.animationObject = m_CgOjbMod.transform;
            m_CameraPathAnimator.orientationMode = CameraPathAnimator.orientationModes.followpath;
            m_CameraPathAnimator.pathSpeed = m_ActCGMove.speed;

            //添加动画执行结束处理器
            CreateAnimListener(pMoveData);
        }
        else
        {
            SetPoint(pMoveTransform, true);
        }
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    public void AnimStart()
    {
        if (!m_CameraPathAnimator)
        {
            return;
        }
        m_CameraPathAnimator.Play();
    }

    /// <summary>
    /// 暂停动画
    /// </summary>
    public void AnimPuase()
    {
        if (!m_CameraPathAnimator)
        {
            return;
        }
        m_CameraPathAnimator.Pause();
    }

    /// <summary>
    /// 停止动画
    /// </summary>
    public void AnimStop()
    {
        if (!m_CameraPathAnimator)
        {
            return;
        }
        m_CameraPathAnimator.Stop();
    }

    /// <summary>
    /// 释放资源
    /// </summary>
    public void Release()
    {
        if (m_CameraPathAnimator != null)
        {
            m_CameraPathAnimator.Stop();
        }
        m_CameraPathAnimator = null;

        if (m_CgOjbMod != null)
        {
            //处理挂起节点
            Transform pNode = ToolDispose.GetFuzzyChild(m_CgOjbMod.transform, "cg_");
            if (pNode != null)
            {
                CGManager.AddToNotParent(pNode.gameObject);
            }

            Object.DestroyObject(m_CgOjbMod);
        }

        m_CarWheel = null;
        m_CgOjbMod = null;
    }

    /// <summary>
    /// 创建动画事件动作的执行器
    /// </summary>
    private void CreateAnimListener(ActCgMove pMoveData)
    {
        // The listener object carries a CameraPathEventListener bound to this animator and is kept
        // in CgObjectManager.AnimEventList.
        GameObject pListener = new GameObject();
        pListener.name = "_AnimListener";

        CameraPathEventListener pOff = pListener.AddComponent<CameraPathEventListener>();

        if (!m_CameraPathAnimator)
        {
            return;
        }

        pOff.animator = m_CameraPathAnimator;

        CgObjectManager.AnimEventList.Add(pListener);
    }

    public Transform GetCGTransform()
    {
        if (m_CgOjbMod == null)
        {
            return null;
        }
        return m_CgOjbMod.transform;
    }

    /// <summary>
    /// 播放车辆飞起动画
    /// </summary>
    public void PlayCarFly()
    {
        if (m_CgOjbMod == null)
        {
            return;
        }

        //非车辆类型不能播放
        if (m_cgType != CgType.Npc && m_cgType != CgType.Role)
        {
            return;
        }

        //link head
        Transform pHead = ToolDispose.GetChild(m_CgOjbMod.transform, "Head");
        if (pHead != null)
        {
            pHead.gameObject.SetActive(false);
        }

        //播放受到攻击动作
        NPCAnim pNPCAnim = m_CgOjbMod.GetComponentInChildren<NPCAnim>();
        // NPCAnim and the body Animator are set up only the first time. The third-level child's
        // Animator gets the controller loaded from Animator/NPC whether it already existed or was
        // just added, replacing any controller it had.
        if (pNPCAnim == null)
        {
            pNPCAnim = m_CgOjbMod.AddComponent<NPCAnim>();
            pNPCAnim.Init(m_CgOjbMod);

            GameObject pBody = ToolDispose.FirstChildLevel(m_CgOjbMod, 3);
            if (pBody != null)
            {
                string pHurtTarget = "Animator/NPC";
                //优先使用环境自带的Animator文件
                Animator pAnimator = pBody.GetComponent<Animator>();
                if (!pAnimator)
                {
                    pAnimator = pBody.AddComponent<Animator>();
                    pAnimator.runtimeAnimatorController = Resources.Load(pHurtTarget) as RuntimeAnimatorController;
				}
                else
                {
                    pAnimator.runtimeAnimatorController = Resources.Load(pHurtTarget) as RuntimeAnimatorController;
                }
            }
        }

        //计时器处理
        pNPCAnim.PlayHitAnim(RemoveCgObject);
        
        // RemoveCgObject, passed to PlayHitAnim above, deletes this actor through CGManager by
        // CgObjId. An effect that started hidden (flag 1 in m_FxInfo) is shown here.
        if(m_FxMod && !m_FxMod.activeSelf)
        {
            m_FxMod.SetActive(true);
        }
        

    }


    public void StartMove()
    {
        // Only Npc and Role actors have a wheel; for other types StartMove and StopMove do
        // nothing.
        if (m_CarWheel != null)
        {
            m_CarWheel.InTurn = true;
        }
    }

    public void StopMove()
    {
        if (m_CarWheel != null)
        {
            m_CarWheel.InTurn = false;
        }
    }
    
    /// <summary>
    /// 移除模型
    /// </summary>
    /// <param name="args"></param>
    private void RemoveCgObject(System.Object[] args)
    {
        CGManager.DeleCGObject(CgObjId);
    }
    
    private void SetEvent()
    {
        // Role only. A Rigidbody lets Unity deliver physics contact messages to this object;
        // gravity off and frozen position and rotation keep physics from moving it.
        if(m_cgType != CgType.Role)
            return;
        
    	m_CgOjbMod.AddComponent<CgEvent>();
    	
        //还是用碰撞盒比较好
        Rigidbody pRigidbody = m_CgOjbMod.GetComponent<Rigidbody>();
        if (!pRigidbody)
        {
            pRigidbody = m_CgOjbMod.AddComponent<Rigidbody>();
        }
        pRigidbody.useGravity = false;
        pRigidbody.constraints = RigidbodyConstraints.FreezePosition;
        pRigidbody.freezeRotation = true;
    }

	//设置
	private void SetData()
	{
        // Tags the model with its CG id and type so code holding only the GameObject can identify
        // the actor.
        CgData pData = m_CgOjbMod.AddComponent<CgData>();
        pData.cgObjId = CgObjId;
        pData.cgType = this.m_cgType;
	}

	//需要轮子
	private void SetWheel()
	{
		if(m_cgType != CgType.Npc && m_cgType != CgType.Role)
		{
            return;
		}
		m_CarWheel = m_CgOjbMod.AddComponent<CarWheel>();
	}

	//处理头像
	private void SetHead()
	{
		if(string.IsNullOrEmpty(headPath))
		{
			return;
		}

		Transform headNode = ToolDispose.GetChild(m_CgOjbMod.transform,"Head");
		if(headNode == null)
		{
			return;
		}

		// The head node is passed through the load so FinishLoadHead can parent the asset to it.
		AssetManager.LoadAsync(this, headPath,FinishLoadHead, 2, headNode);
	}

	private void FinishLoadHead(AssetResOut pAssetResout, object[] pArgs)
	{
        // The load completes later, so the model may already have been released.
        if (m_CgOjbMod == null)
        {
            return;
        }

		Transform headNode = (Transform)pArgs[0];
        if (headNode == null)
        {
            return;
        }

        GameObject headObj = pAssetResout.CreateGameObject();
		headObj.transform.parent = headNode;
		// The head sits 0.6 above the node, tilted 90° about x. LookCameraHor is added only once
		// and keeps the node turned toward the camera horizontally.
		headObj.transform.localPosition = new Vector3(0,0.6f,0);
		headObj.transform.localRotation = Quaternion.Euler(90,0,0);
		if(!headNode.gameObject.GetComponent<LookCameraHor>())
		{
			headNode.gameObject.AddComponent<LookCameraHor>();
		}
	}

    /// <summary>
    /// 界面特效
    /// </summary>
    private void SetCGFx()
    {
        if (string.IsNullOrEmpty(m_FxInfo))
        {
            return;
        }

        // The format is three comma-separated integers: Effect table row id, child level for
        // FirstChildLevel, and 1 to start hidden. For example, "5,2,1" loads effect row 5 under
        // the second-level child, hidden. Extra fields are ignored, and int.Parse throws on a
        // non-integer field.
        string[] infoArray = m_FxInfo.Split(',');
        if(infoArray.Length < 3)
        {
            Debug.Log("CGFX is Wrong!");
            return;
        }
        int[] cgData = new int[3];
        for (int i = 0;i < cgData.Length;++i)
        {
            cgData[i] = int.Parse(infoArray[i]);
        }

        string path = CsvTable<Effect>.GetRow(cgData[0]).AssetPath;
        AssetManager.LoadAsync(this, path, FinishLoadFx, 2, cgData);
    }

    private void FinishLoadFx(AssetResOut pAssetResout, object[] pArgs)
    {
        m_FxMod = pAssetResout.CreateGameObject();

        int[] cgData = new int[3];

        cgData = (int[])pArgs[0];

        // The parent is found at the child level given by the second field.
        GameObject parentOBJ = ToolDispose.FirstChildLevel(m_CgOjbMod,cgData[1]);
        if(!parentOBJ)
        {
            Debug.Log("Not Found parent!");
            return;
        }

        m_FxMod.transform.parent = parentOBJ.transform;
        m_FxMod.transform.localPosition = Vector3.zero;
        m_FxMod.transform.localScale = Vector3.one;

       if(cgData[2] == 1)
       {
           m_FxMod.SetActive(false);
       }
       
    }
}
