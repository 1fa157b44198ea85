/*
 * Mirrors NitrogenMgr on screen every frame: the button's collider and sprite colour follow
 * CanUse, and both progress bars show current over maximum nitrous. A click calls
 * NitrogenMgr.Apply, which switches the boost on or off.
 */
using UnityEngine;


public class NitrogenUI : MonoBehaviour
{
    #region 公开属性
    public UIProgressBar[] NitrogenBars;

    public UIButton NitrogenBtn;
    #endregion


    #region 非公开属性
	private UISprite m_Sprite;

	private BoxCollider m_BoxCollider;

    /// <summary>
    /// White when nitrous can be used, black when it cannot.
    /// </summary>
    private Color m_ColorA = new Color(1f, 1f, 1f);

    private Color m_ColorB = new Color(0f, 0f, 0f);
    #endregion


    #region 私有函数
    /// <summary>
    /// 初始化
    /// </summary>
	void Start()
	{
		m_Sprite = NitrogenBtn.GetComponent<UISprite>();

		m_BoxCollider = NitrogenBtn.GetComponent<BoxCollider>();
		
		EventDelegate.Add(NitrogenBtn.onClick, () => { UseNitrogen(); });
	}
	
	void Update()
	{
		UpgradeNitrogenBars();
	}

    /// <summary>
    /// 点击按钮使用(Handle)
    /// </summary>
    public void UseNitrogen()
    {
        NitrogenMgr.Instance.Apply();
    }

	/// <summary>
	/// 升级氮气的进度
	/// </summary>
	public void UpgradeNitrogenBars()
	{
		if (NitrogenMgr.Instance.CanUse())
		{
			// The BoxCollider being on is what lets the button receive clicks.
			m_BoxCollider.enabled = true;
			
			m_Sprite.color = m_ColorA;
		}
		else{
			m_BoxCollider.enabled = false;

			m_Sprite.color = m_ColorB;
		}
		
		// Example: 25 of 100 gives 0.25. Before Initialize both values are 0 and the float
		// division gives NaN. NitrogenBars needs at least two entries.
		NitrogenBars[0].value = NitrogenMgr.Instance.GetCurNitrous() / NitrogenMgr.Instance.GetMaxNitrous();
		
		NitrogenBars[1].value = NitrogenMgr.Instance.GetCurNitrous() / NitrogenMgr.Instance.GetMaxNitrous();
	}
	#endregion
}
