/*
 * Plays tutorial animations on the UI camera. TeachUIAnimMgr loads a prefab by id, attaches a
 * TeachUIAnim and starts it. The component watches the animator until the requested number of
 * loops has played, or until a click after a delay. It then finishes the story action and destroys
 * itself.
 */
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;


public class TeachUIAnim : MonoBehaviour
{
    public Animator animator;

    /// <summary>
    /// Update does nothing until Play sets this.
    /// </summary>
    private bool m_CanPlay;
    private bool m_CanClick;       //能否进行点击关闭
    private int m_Count;         //动作执行次数
    private string m_AnimName;   //动画名字
    private int m_StoryId;

    void Start()
    {
    }

    void Update()
    {
        if (!m_CanPlay)
        {
            return;
        }

        if (animator)
        {
            // This only checks layer 0, and only while that layer is in the named state.
            var state = animator.GetCurrentAnimatorStateInfo(0);
            if (state.IsName(m_AnimName))
            {
                // normalizedTime counts completed loops, so with a count of 3 the animation stops
                // once three loops have finished.
                if (state.normalizedTime >= m_Count)
                {
                    Stop(true);
                }
            }
        }

        // Clicks only count after the sleep delay set in Play has passed.
        if (m_CanClick)
        {
            if (Input.GetMouseButtonUp(0))
            {
                Stop(true);
            }
        }
    }

    public void Play(string animName, int storyId, int playCount, float sleepTime)
    {
        m_AnimName = animName;
        m_StoryId = storyId;

        // A count of zero or less becomes 10,000,000 loops, so in practice only a click ends the
        // animation.
        if (playCount <= 0)
        {
            m_Count = 10000000;
        }
        else
        {
            m_Count = playCount;
        }

        m_CanPlay = true;
        m_CanClick = false;
      
        // Clicks are off until this callback fires after sleepTime.
        TimeManager.AddTimeBack(SetCanClick, 0, sleepTime);
    }

    private void SetCanClick(object arg)
    {
        TimeManager.RemoveTimeBack(SetCanClick);
        m_CanClick = true;
    }

    /// <summary>
    /// Only an automatic stop finishes the story action. Either way, the object is destroyed.
    /// </summary>
    public void Stop(bool auto)
    {
        if (auto)
        {
            StoryManager.FinishAction(m_StoryId);
        }

        m_CanPlay = false;

        Destroy(gameObject);
    }
}


public class TeachUIAnimMgr
{
    public static TeachUIAnimMgr Instance = new TeachUIAnimMgr();

    /// <summary>
    /// The keys must match those in m_mapAnimPath. An id missing from either map throws in Play.
    /// </summary>
    private Dictionary<int, string> m_mapAnimName = new Dictionary<int, string>()
    {
        {1, "TutorialChaoche"},
        {2, "TutorialPiaoyi"},
    };

    private Dictionary<int, string> m_mapAnimPath = new Dictionary<int,string>()
    {
        {1, "Tutorial/TutorialChaoche"},
        {2, "Tutorial/TutorialPiaoyi"},
    };

    private TeachUIAnim m_TeachUIAnim;

    public void Play(int animId, int storyId, int playCount, float sleepTime)
    {
        GameObject anim = GameObject.Instantiate(Resources.Load(m_mapAnimPath[animId])) as GameObject;
        anim.transform.parent = UICamera.mainCamera.transform;
        anim.transform.localPosition = Vector3.zero;
        anim.transform.localScale = Vector3.one;

        // After the component destroys its object, Unity's null check on this reference returns
        // false, so Stop then does nothing.
        m_TeachUIAnim = anim.AddComponent<TeachUIAnim>();
        m_TeachUIAnim.animator = anim.GetComponent<Animator>();
        
        m_TeachUIAnim.Play(m_mapAnimName[animId], storyId, playCount, sleepTime);

    }

    /// <summary>
    /// Forwards the stop to the current animation, if one is still alive.
    /// </summary>
    public void Stop(bool auto)
    {
        if (m_TeachUIAnim)
        {
            m_TeachUIAnim.Stop(auto);
        }
    }
}
