/*
 * Plays a camera animation prefab attached to the player's mesh model while CamerFollow is
 * unlocked, then hides it after a timed delay and relocks follow. Show loads the prefab on demand,
 * sets the Animator parameter for the id and schedules DoHide through TimeManager; Hide resets
 * that parameter and destroys the instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraAnimation
{
    private GameObject m_AnimatorObj;
    private Animator m_Animator;
    private int m_AnimId;
    private Dictionary<int, string> m_AnimatorPaths;

    public CameraAnimation()
    {
        m_AnimatorPaths = new Dictionary<int, string>()
        {
            {1,"CameraAnimation/CameraReady"}
        };
    }

    /// <summary>
    /// Returns false when there is no player model to attach to; the instance made from the
    /// resource is then destroyed.
    /// </summary>
    public bool Load()
    {
        string pPath = string.Empty;
        // Only entry 1 exists, so Show loads this same prefab whatever id it receives.
        pPath = m_AnimatorPaths[1];
        m_AnimatorObj = Object.Instantiate(Resources.Load(pPath)) as GameObject;
        PlayerObject pPlayerObj = PlayerManager.GetPlayer();
        if (pPlayerObj != null && pPlayerObj.MeshModel != null)
        {
            m_AnimatorObj.transform.parent = pPlayerObj.MeshModel.transform;
        }
        else
        {
            Object.Destroy(m_AnimatorObj);
            m_AnimatorObj = null;
            return false;
        }

        m_AnimatorObj.transform.localPosition = Vector3.zero;
        m_AnimatorObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
        m_AnimatorObj.transform.localScale = Vector3.one;
        m_Animator = m_AnimatorObj.GetComponent<Animator>();

        return true;
    }

    /// <summary>
    /// Ids 1, 2 and 3 set PlayReady, PlayFinish or PlayFront and wait 2, 5 or 2 seconds before
    /// hiding. Any other id sets nothing and uses a delay of 0.
    /// </summary>
    public void Show(int id, bool isFitNow)
    {
        if (m_AnimatorObj == null)
        {
            if (Load() == false)
            {
                return;
            }
        }
        m_AnimatorObj.SetActive(true);
        CamerFollow.UnlockCameraFollow();

        float pClearTime = 0;
        m_AnimId = id;

        if (id == 1) // 准备动画
        {
            m_Animator.SetTrigger("PlayReady");
            pClearTime = 2.0f;
        }
        if (id == 2) // 结束动画
        {
            m_Animator.SetBool("PlayFinish", true);
            pClearTime = 5.0f;
        }

        if (id == 3) // 停车结束动画
        {
            pClearTime = 2.0f;
            m_Animator.SetBool("PlayFront", true);
        }


        TimeManager.AddTimeBack(DoHide, 0, pClearTime, 1, isFitNow);
    }

    /// <summary>
    /// Removes its own TimeManager registration after running.
    /// </summary>
    private void DoHide(object[] arg)
    {
        Hide((bool)arg[0]);
        TimeManager.RemoveTimeBack(DoHide);
    }

    /// <summary>
    /// With isFitNow true nothing is done, so the instance stays active and follow stays unlocked
    /// until Hide is called with false.
    /// </summary>
    public void Hide(bool isFitNow)
    {
        if (!isFitNow)
        {
            if (m_AnimatorObj == null)
            {
                return;
            }
            //播放后退动画
            if (m_AnimId == 2)
            {
                m_Animator.SetBool("PlayFinish", false);
            }
            else if (m_AnimId == 3)
            {
                m_Animator.SetBool("PlayFront", false);
            }

            CamerFollow.LockCameraFollow();
            Clear();
        }
    }

    public void Clear()
    {
        if (m_AnimatorObj != null)
        {
            Object.Destroy(m_AnimatorObj);
            m_AnimatorObj = null;
        }
    }
}
