/*
 * Drives the two arrow buttons of a horizontal store scroll that is tied to a progress bar. The
 * value of the bar decides which arrows are visible. A click picks a target step, and Update eases
 * the bar toward it. When ArrowManager.StoreItemNum is no more than four visible slots, scrolling
 * is disabled and both arrows are hidden.
 */
using UnityEngine;

public class StoreArrowCtrl : MonoBehaviour
{
    /// <summary>
    /// Element 0 shows only away from the start of the bar and element 1 only away from its end.
    /// </summary>
    public GameObject[] Arrows = new GameObject[2];

    public UIScrollView UIScroll;
    public UIProgressBar m_UIProgressBar;
    private bool m_IsMove;
    private float m_TargetValue;
    private int m_OffsetIndex;
    /// <summary>
    /// Visible slot count. Each click moves by 1/(StoreItemNum − 4) of the bar.
    /// </summary>
    private int m_CurrentNum=4;
	// Use this for initialization
	void Start () {
        m_IsMove = false;
        m_OffsetIndex = 0;
	     if(!Arrows[0] || !Arrows[1])
         {
             Debug.Log("Arrow is null");
             return;
         }
         if(!UIScroll)
         {
             Debug.Log("UIScroll is null");
             return;
         }
         // Hooked so that the arrows also refresh after a manual drag.
         UIScroll.onDragFinished = DragOnFinished;
         m_UIProgressBar.value = 0;
        DragOnFinished();
	}
    public void SetAll(bool pValue)
    {
        Arrows[0].SetActive(pValue);
        Arrows[1].SetActive(pValue);
    }
    public void SetSingle(bool pValue, int pDirect)
    {
        Arrows[pDirect].SetActive(pValue);
    }
    public void DragOnFinished()
    {
        if (ArrowManager.StoreItemNum <= m_CurrentNum)
        {
            UIScroll.enabled = false;
            SetAll(false);
        }
        else
        {
            UIScroll.enabled = true;
            // Exact 0 and 1 are reached because Update snaps the bar onto its target.
            if (m_UIProgressBar.value == 0)
            {
                SetSingle(false, 0);
                SetSingle(true, 1);
            }
            else if (m_UIProgressBar.value == 1)
            {
                SetSingle(true, 0);
                SetSingle(false, 1);
            }
            else
            {
                SetAll(true);
            }
        }
    }
    public void ArrowOnClick(string pDirect)
    {
        AudioManager.Instance.PlayAudio(204);
        // With 10 items the step is 1/6, so the stops are 0, 0.167, 0.333 … 1.
        float Temp = 1.0f / (ArrowManager.StoreItemNum - m_CurrentNum);
        // Any object name other than "Right" moves backward.
        if (pDirect.Equals("Right"))
        {
            m_OffsetIndex = 0;
            // Finds the first stop strictly above the current value. For example, value 0.2 with
            // step 1/6 gives index 2 and target 0.333.
            while(m_UIProgressBar.value >= Temp*m_OffsetIndex)
            {
                m_OffsetIndex++;
            }
            m_TargetValue = Temp * m_OffsetIndex;
        }
        else
        {
            // Walks down from the top stop until a stop lies strictly below the value. Both sides
            // are compared as integers scaled by 10000. For example, value 0.5 skips 10000, 8333,
            // 6666 and 5000, then stops at index 2 with target 0.333.
            m_OffsetIndex = ArrowManager.StoreItemNum - m_CurrentNum;
            while (true)
            {
                int XOffsetIndex = (int)(m_UIProgressBar.value * 10000);
                int YOffsetIndex = (int)(Temp * m_OffsetIndex * 10000);
                if (XOffsetIndex > YOffsetIndex)
                {
                    break;
                }
                m_OffsetIndex--;
            }
            m_TargetValue = Temp * m_OffsetIndex;
        }  
        m_IsMove = true;
    }
    void Update()
    {
        if(m_IsMove)
        {
            // Eases by a tenth of the distance per frame at about 1/deltaTime fps. Within 0.0001
            // it snaps to the target, stops moving and refreshes the arrows.
            m_UIProgressBar.value = Mathf.Lerp(m_UIProgressBar.value, m_TargetValue, Time.deltaTime * 10);
            if (Mathf.Abs( m_UIProgressBar.value - m_TargetValue)<=0.0001)
            {
                m_UIProgressBar.value = m_TargetValue;
                m_IsMove = false;
                DragOnFinished();
            }
        }
    }

    void Awake()
    {
        // Both arrows share one handler, and their game object names choose the direction.
        UIEventListener.Get(Arrows[0]).onClick += OnClickBtn;
        UIEventListener.Get(Arrows[1]).onClick += OnClickBtn;
    }
    void OnClickBtn(GameObject obj)
    {
        ArrowOnClick(obj.name);
    }
}
