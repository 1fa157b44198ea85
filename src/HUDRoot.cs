/*
 * Shows one floating tip sprite that follows a target transform, under a lazily created "HUD"
 * object parented to the UI camera. Play creates the sprite from a Resources prefab on first use
 * and picks its image from the RaceMissileType. PlayAnim then starts a scale tween and registers
 * PlayAnimBack with TimeManager. PlayAnimBack tweens back and registers Hide, which deactivates
 * the tip and unregisters itself. PlayList repeats Play for each type with a wait between them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HUDRoot : MonoBehaviour
{
    public GameObject HUD;
    GameObject Tips;
    UISprite uiSprite;
    UIFollowTarget m_FollowTarget;

    static HUDRoot m_Instance = null;
    /// <summary>
    /// The getter creates the object but does not call Init, so HUD stays unset until Init runs or
    /// the field is assigned.
    /// </summary>
    public static HUDRoot Instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject obj = new GameObject("HUD");
                m_Instance = (HUDRoot)obj.AddComponent(typeof(HUDRoot));
                obj.transform.parent = UICamera.mainCamera.transform;
                obj.transform.localScale = Vector3.one;
            }
            return HUDRoot.m_Instance;
        }
    }
    public void Init()
    {
        this.HUD = this.gameObject;
    }
    /// <summary>
    /// Load must run before SetImg, because SetImg and the follow target need uiSprite and
    /// m_FollowTarget, which Load sets.
    /// </summary>
    public void Play(RaceMissileType type, Transform target)
    {
        if (Tips == null)
        {
            Load();
        }
        else
        {
            SetImg(type);
        }
        SetImg(type);
        m_FollowTarget.target = target;
        Tips.SetActive(true);
        PlayAnim();
    }
    public void PlayList(List<RaceMissileType> typeList, float time, Transform target)
    {
        // Each entry restarts the animation on the same tip object, so a wait shorter than the
        // animation cuts the earlier one short. An empty list shows nothing.
        StartCoroutine(DoPlayList(typeList, time, target));
    }
    IEnumerator DoPlayList(List<RaceMissileType> typeList,float time, Transform target)
    {
        int _index = 0;
        while (_index < typeList.Count)
        {
            Play(typeList[_index], target);
            _index++;
            yield return new WaitForSeconds(time);

        }
    }
    public void Hide(object args)
    {
        if (Tips)
        {
            Tips.SetActive(false);
        }
        // Hide unregisters itself so the callback does not run again.
        TimeManager.RemoveTimeBack(new TimeBackHandle(Hide));
    }
    public void Clear()
    {
        if (Tips == null)
        {
            return;
        }
        // The field is not cleared, but a destroyed Unity object compares equal to null, so the
        // next Play loads a new tip.
        GameObject.Destroy(Tips);
    }
    void Load()
    {
        Tips = Instantiate(Resources.Load("BuffIcon/Icon1")) as GameObject;
        uiSprite = Tips.GetComponent<UISprite>();
        // HUD must already be set by Init; otherwise this dereferences null.
        Tips.transform.parent = HUD.transform;
        Tips.transform.localScale = Vector3.one * 0.5f;
        Tips.transform.localPosition = new Vector3(0f, 0.6f, 0);
        Tips.transform.localRotation = Quaternion.Euler(Vector3.zero);
        Tips.SetActive(false);
        // The follow component is added to the tip itself, and Play sets its target each time.
        m_FollowTarget = Tips.AddComponent<UIFollowTarget>();
    }
    void SetImg(RaceMissileType type)
    {
        // The pivot is reset on each call, so Warning's Center pivot does not persist to the next
        // type. Types not listed keep the previous sprite name.
        uiSprite.pivot = UIWidget.Pivot.BottomLeft;
        switch (type)
        {
            case RaceMissileType.Hit:
                uiSprite.spriteName = "Txt_HitTarget";
                break;
            case RaceMissileType.Block:
                uiSprite.spriteName = "Txt_Shield";
                break;
            case RaceMissileType.Duck:
                uiSprite.spriteName = "Txt_Ward";
                break;
            case RaceMissileType.SpeedUp:
                uiSprite.spriteName = "txt_chong";
                break;
            case RaceMissileType.SpeedCut:
                uiSprite.spriteName = "txt_aiyou";
                break;
            case RaceMissileType.Goodbye:
                uiSprite.spriteName = "Txt_Bye";
                break;
            case RaceMissileType.Weak:
                uiSprite.spriteName = "Txt_Ruobao";
                break;
            case RaceMissileType.Warning:
                uiSprite.spriteName = "miaozhun2";
                uiSprite.pivot = UIWidget.Pivot.Center;
                break;
        }
        // This resizes the sprite to the chosen image's native pixel size.
        uiSprite.MakePixelPerfect();
    }
    void PlayAnim()
    {
        if (Tips != null)
        {
            HOTweenTools.Scale(Tips.transform, base.transform.localScale, Vector3.zero, 0.15f);
            TimeManager.AddTimeBack(new TimeBackHandle(PlayAnimBack), 0f, 1.5f, 1);
        }
    }
    void PlayAnimBack(object args)
    {
        if (Tips != null)
        {
            HOTweenTools.Scale(Tips.transform, Vector3.zero, base.transform.localScale, 0.15f);
        }
        TimeManager.AddTimeBack(new TimeBackHandle(Hide), 0f, 0.15f, 1);
    }
}
