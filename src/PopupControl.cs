/*
 * Keeps a stack of open popups and gives each one a block of panel depths above a shared dark mask
 * panel. PopIn moves the mask to the next free depth, gives the popup's panels the depths right
 * above it, pushes it, and plays a scale-up animation in Update. PopOut pops the top node and
 * hides it. It then refocuses the new top, moves the mask just below that top, and hides the mask
 * once the stack is empty or no remaining popup's GameObject is active. realDepth always holds the
 * next free depth.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class PopupControl : MonoBehaviour {
    public class PopupNode
    {
        public PopupBase popup;
        public bool isVisible;
        public int min;
        public int max;

        /// <summary>
        /// Gives the popup's panels, inactive ones included, consecutive depths from depth upward
        /// and records the range. Three panels from 32 get 32, 33 and 34, so min is 32 and max is
        /// 34. With no panels, max ends up min - 1.
        /// </summary>
        public PopupNode(PopupBase popup, int depth)
        {
            this.popup = popup;
            UIPanel[] panels = popup.GetComponentsInChildren<UIPanel>(true);
            min = depth;
            for (int i = 0; i < panels.Length; i++)
            {
                panels[i].depth = depth;
                depth++;
            }
            max = depth - 1;
            isVisible = true;
        }
    }

    public const int BaseDepth = 31;
    public static PopupControl instance;
    
    int realDepth;

    public UIPanel maskPanel;
    Stack<PopupNode> nodes;
    TweenVar popInAnim;

    GameObject window;

    public EaseType ease {
        set {
            popInAnim.easeType = value;
        }
    }

	void Awake () {
	    instance = this;

        // The animation runs from 0 to 1 in 0.3 seconds by default, and Play overrides the
        // duration. Update steps it with RealTime.deltaTime, so it keeps running while the game's
        // time scale is changed.
        popInAnim = new TweenVar(0, 1, 0.3f);
        popInAnim.easeType = EaseType.EaseOutQuad;
        nodes = new Stack<PopupNode>();
        realDepth = BaseDepth;
	}

    public bool isMultiPops
    {
        get
        {
            return this.nodes.Count >= 1;
        }
    }

    Transform trans;
    bool isPlaying = false;
    float time = 0.0f;
    float interpolation = 0.0f;
    float src = 0.0f; //当前值
    float des = 0.0f; //目标值
    float temp = 0.0f;
	void Update () {
        if (isPlaying)
        {
            time += RealTime.deltaTime;
            interpolation = popInAnim.Update(time);
            temp = Mathf.Lerp(src, des, interpolation);

            if (trans == null)
            {
                isPlaying = false;
                return;
            }

            trans.localScale = temp * Vector3.one;

            if (interpolation >= 1)
            {
                isPlaying = false;
                time = 0.0f;
            }
        }
	}

    /// <summary>
    /// If an earlier pop-in is still running, its transform is first snapped to its target scale so
    /// that it isn't left part-way. The popup's current x scale becomes the target, and the start
    /// is that scale times scaleFactor. For example, 1 shrinks to 0.8 and grows back to 1.
    /// </summary>
    void Play(PopupBase popup, float scaleFactor = 0.8f, float duration = 0.3f)
    {
        if (isPlaying && trans != null)
        {
            trans.localScale = des * Vector3.one;
        }
        time = 0.0f;
        trans = popup.transform;
        des = trans.localScale.x;

        Vector3 localScale = trans.localScale * scaleFactor;
        trans.localScale = localScale;
        src = localScale.x;

        popInAnim.duration = duration;
        popup.Show();

        isPlaying = true;
    }

    /// <summary>
    /// 若当前有弹出窗口，会自动调整遮罩的层级
    /// </summary>
    /// <param name="setV">通常情况下不需要设置此变量，这里是作特殊用途而预留的</param>
    /// <param name="popLast">弹出上一个窗口吗？如果不是，该窗口只会</param>
    public void PopIn (PopupBase popup, int setV = -100000, bool popLast = false)
    {
        // Pushing the popup that is already on top does nothing. Otherwise the old top is either
        // closed through PopOut or only loses focus and stays on the stack under the new one.
        if (isMultiPops)
        {
            PopupNode lastPop = this.nodes.Peek();
            if (lastPop.popup == popup)
            {
                return;
            }

            if (popLast)
            {
                PopOut();
            }
            else
            {
                //正在显示的窗口失去焦点
                lastPop.popup.LoseFocus(true);
            }
        }

        // -100000 is the "not set" value; any other setV replaces the next free depth before the
        // mask is placed.
        if (setV != -100000)
        {
            realDepth = setV;
        }

        // From BaseDepth 31, the mask goes to 31 and a popup with three panels takes 32 to 34,
        // leaving realDepth at 35. A second popup would put the mask at 35 and its panels from 36,
        // so the mask always covers everything below the top popup.
        maskPanel.depth = realDepth;
        maskPanel.cachedGameObject.SetActive(true);
        realDepth++;

        PopupNode pn = new PopupNode(popup, realDepth);
        realDepth += (pn.max - pn.min + 1);
        nodes.Push(pn);

        Play (pn.popup);
    }

    public void PopOut (PopupBase popup)
    {
        bool checkTop = IsTop(popup);
        if (checkTop)
        {
            PopOut();
        }
    }

    public void PopOut()
    {
        if (nodes.Count > 0)
        {
            PopupNode popup = nodes.Pop();
            if (popup.isVisible)
            {
                popup.popup.Hide();
            }

            if (this.isMultiPops)
            {
                PopupNode lastPop = this.nodes.Peek();
                if (lastPop == null)
                {
                    this.nodes.Pop();

                    realDepth = BaseDepth;
                    maskPanel.cachedGameObject.SetActive(false);
                    Debug.Log("maskPanel false-0");
                    return;
                }
                // The free depth goes back to one past the new top's range, and the mask goes to
                // one below that range. A top spanning 32–34 puts the mask at 31 and realDepth at
                // 35.
                int checkDepth = lastPop.min - 1;

                realDepth = lastPop.max + 1;
                lastPop.popup.LoseFocus(false);

                //设置遮罩层级扣一，使上一个遮罩挡住
                maskPanel.depth = checkDepth;
                // The mask stays on only while at least one popup left on the stack has an active
                // GameObject.
                bool isShowMask = true;
                foreach (PopupNode pn in nodes)
                {
                    if (pn.popup.gameObject.activeSelf)
                    {
                        isShowMask = false;
                    }
                }
                if (isShowMask)
                {
                    maskPanel.cachedGameObject.SetActive(false);
                    Debug.Log("maskPanel false-1");
                }
            }
            else
            {
                // The stack is now empty, so depth allocation restarts from BaseDepth and the mask
                // is hidden.
                realDepth = BaseDepth;
                maskPanel.cachedGameObject.SetActive(false);
                Debug.Log("maskPanel false-2");
            }
        }
    }

    public bool IsTop (PopupBase popup)
    {
        if (nodes.Count > 0)
            return (nodes.Peek().popup == popup);
        return false;
    }

    public void CloseAll ()
    {
        while(nodes.Count > 0)
        {
            PopOut();
        }
        nodes.Clear();
    }
}
