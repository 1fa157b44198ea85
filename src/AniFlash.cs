using UnityEngine;

/// <summary>
/// 交叉动画
/// 1.panel.AddComponent<AniFlash>();
/// 2.在需要显示的时候，执行
/// AniFlash tAniFlash=  panel.gameObject.GetComponent<AniFlash>();
/// tAniFlash.enabled = true;//开始
/// tAniFlash.StartFlash(12, 0.15f,0.02f);
/// </summary>
public class AniFlash : MonoBehaviour
{
    public float m_Speed=1;
    public float m_MaxLen=1;
    float m_CurLen = 0;
    int m_ScaleType;
    float m_BaseScale = 1;
    float m_StartTime;
    float m_FlashTime;
    bool m_InFlash;
    float m_CurScle;

    void Start()
    {
        m_CurLen = 0;
        m_StartTime = Time.time;
        // The scale is uniform and based on X alone, so a non-uniform starting scale gets
        // flattened.
        m_BaseScale = transform.localScale.x;
    }

    /// <summary>
    /// 更新
    /// </summary>
    void Update()
    {
        if (!m_InFlash)
        {
            return;
        }
        // Type 0 shrinks and type 1 grows. The pulse swings between base - max and base + max, and
        // the lower bound is floored at 0.
        if (m_ScaleType == 0)
        {
            DoDownScale();
        }
        else
        {
            DoUpScale();
        }
        // The duration is measured from the latest StartFlash call. When it runs out the scale
        // is restored and the component disables itself, but m_InFlash stays true.
        if (Time.time - m_StartTime >= m_FlashTime)
        {
            transform.localScale = new Vector3(m_BaseScale,m_BaseScale, m_BaseScale);
            enabled = false;
        }
    }

    /// <summary>
    /// 开始动画
    /// <param name="pFlashTime">的动画时间加长缩短</param>
    /// <param name="pMaxLen">最大大小</param>
    /// <param name="pSpeed">速度</param>
    /// </summary>
    public void StartFlash(float pFlashTime, float pMaxLen, float pSpeed)
    {
        m_FlashTime = pFlashTime;
        m_StartTime = Time.time;
        m_MaxLen = pMaxLen;
        m_Speed = pSpeed;
        m_InFlash = true;
    }
    /// <summary>
    /// 放大处理
    /// </summary>
    void DoUpScale()
    {
        m_CurLen += m_Speed * Time.deltaTime;
        m_CurScle = m_BaseScale + m_CurLen;
        transform.transform.localScale = new Vector3(m_CurScle, m_CurScle, m_CurScle);
        if (m_CurLen >= m_MaxLen)
        {
            m_ScaleType = 0;
        }
    }

    /// <summary>
    /// 缩小处理
    /// </summary>
    void DoDownScale()
    {
        m_CurLen -= m_Speed * Time.deltaTime;
        m_CurScle = m_BaseScale + m_CurLen;
        if (m_CurScle < 0)
        {
            m_CurScle = 0;
        }
        transform.transform.localScale = new Vector3(m_CurScle, m_CurScle, m_CurScle);

        if (m_CurLen <= -m_MaxLen)
        {
            m_ScaleType = 1;
        }
    }
}
