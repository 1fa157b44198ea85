/*
 * Locks UI entry buttons until a condition is met. EntryLock holds one entry's id and condition
 * text and, once Load is called, the LockBtn that wraps its button. LockBtn greys out and disables
 * the button, shows its "Lock" child, and sends taps on the locked button to its click callback
 * with the entry id. EntryLockManager is a scene singleton that finds entries by id to unlock
 * their buttons, and asks an UnlockSearch whether a function type is unlocked or what tip to show
 * for it.
 */
using UnityEngine;
using System;

public class EntryLock
{
    public int id;
    public int storyID;
    public string condition;

    /// <summary>
    /// Set through Load; stays null until then, which Unlock and UnlockAll check before use.
    /// </summary>
    [HideInInspector]
    public LockBtn btn;

    public void Load(LockBtn btn)
    {
        this.btn = btn;
    }
}

public class LockBtn
{
    int id;
    UIButton btn;
    GameObject locks;
    public Action<int> click;

    public LockBtn(int id, UIButton btn)
    {
        this.id = id;
        this.btn = btn;
        // The "Lock" child is optional; without it only the button state changes.
        Transform trans = btn.transform.FindChild("Lock");
        if (trans != null)
        {
            locks = trans.gameObject;
        }
    }

    public void Locked(bool value)
    {
        // Locking sets the Disabled state and turns off the UIButton component, and the lock
        // listener added below handles taps instead.
        btn.SetState(value ? UIButtonColor.State.Disabled : UIButtonColor.State.Normal, true);
        btn.enabled = !value;
        if (value)
        {
            AddLockListener();
        }
        else
        {
            RemoveLockListener();
        }

        if (locks != null)
            locks.SetActive(value);
    }

    void AddLockListener()
    {
        UIEventListener.Get(btn.gameObject).onClick += LockClicked;
    }

    void RemoveLockListener()
    {
        UIEventListener.Get(btn.gameObject).onClick -= LockClicked;
        // Destroying the UIEventListener component also drops any other handlers registered on it.
        UnityEngine.Object.Destroy(btn.GetComponent<UIEventListener>());
    }

    void LockClicked(GameObject button)
    {
        if (click != null)
        {
            click(id);
        }
    }
}

public class EntryLockManager : MonoBehaviour
{
    public static EntryLockManager instance;

    UnlockSearch search;

    EntryLock[] datas;
    /// <summary>
    /// Conditional("UNITY_EDITOR") removes calls to this method from builds without that symbol; it
    /// fills datas with three sample entries, ids 1 to 3, and prints their JSON.
    /// </summary>
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    void GenerateJson()
    {
        datas = new EntryLock[3];
        for (int i = 0; i < datas.Length; i++)
        {
            datas[i] = new EntryLock();
            datas[i].id = i + 1;
            datas[i].condition = "2:1,2";
        }

        string data = JsonManager.ObjectToString(datas);

        print(data);
    }

    void Awake()
    {
        // The most recent manager to run Awake becomes the shared instance.
        instance = this;
        search = new UnlockSearch();
    }

    public void LoadOnMain(Transform root)
    {
    }

    void ShowLockTip(int id)
    {
        // The indexer returns null for an id with no stored lock, so id must have one; for a
        // LockWithJump lock, GetInfo switches screens and the notice text is empty.
        string info = search[id].GetInfo();
        UINotify.Show(info);
    }

    public void Unlock(FuncType type)
    {
        // The FuncType value is used directly as the entry id.
        int id = (int)type;
        EntryLock lockt = GetLockData(id);
        if (lockt != null && lockt.btn != null)
        {
            lockt.btn.Locked(false);
        }
    }

    /// <summary>
    /// Linear search; returns null when datas is unset or no entry has the id.
    /// </summary>
    EntryLock GetLockData(int id)
    {
        EntryLock end = null;
        if (datas == null)
        {
            return end;
        }
        foreach (var lockt in datas)
        {
            if (lockt.id == id)
            {
                end = lockt;
                break;
            }
        }

        return end;
    }

    public bool isUnlock(FuncType type)
    {
        return search.IsUnlock((int)type);
    }
    public void UnlockAll()
    {
        if (datas == null)
        {
            return;
        }
        foreach (EntryLock data in datas)
        {
            if (data.btn != null)
            {
                data.btn.Locked(false);
            }
        }
    }
}
