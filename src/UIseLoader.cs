/*
 * Adds button sound effects and analytics events from the BtnSE table to UI buttons.
 * LoadBeforeUILoads groups the table rows by UI class name into queues, and it must run before any
 * Hook call. Hook finds each row's button under that UI's object and adds a click handler that
 * plays the row's sound and sends its analytics key. Hook empties the queue as it goes, so a
 * second Hook for the same UI type adds nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

public static class UIseLoader
{

    static Dictionary<string, Queue<BtnSE>> btnHooks;

    public static void LoadBeforeUILoads()
    {

        // Rebuilt from scratch on every call, so calling again resets all queues.
        btnHooks = new Dictionary<string, Queue<BtnSE>>(12);
        var table = CsvTable<BtnSE>.GetTable();
        string ps = string.Empty;
        foreach (var kvp in table)
        {
            ps = kvp.Value.UI;
            if (!btnHooks.ContainsKey(ps))
            {
                btnHooks.Add(ps, new Queue<BtnSE>());
            }
            btnHooks[ps].Enqueue(kvp.Value);
        }

    }

    public static void Hook(UIBase ui)
    {
        string name = ui.GetType().Name;
        if (btnHooks.ContainsKey(name))
        {
            Queue<BtnSE> queue = btnHooks[name];
            Transform root = UIManager.GetUIObject(name).transform;
            while (queue.Count > 0)
            {
                var se = queue.Dequeue();
                // Se.Path is relative to the UI's root object; a path that is not found is logged
                // and skipped, and that row is not retried.
                Transform btn = root.FindChild(se.Path);
                if (btn == null)
                {
                    ToolLog.Log(LogUser.All, "加载音效时，找不到按钮路径: " + se.Path);
                    continue;
                }
                var temp = se; 
                var listener = btn.GetComponent<UIEventListener>();
                // A UIEventListener on the button takes priority; otherwise the handler is added
                // to the UIButton's onClick.
                if (listener != null)
                {
                    listener.onClick += (obj) =>
                    {
                        AudioManager.Instance.PlayAudio(temp.SEID);
                        SendTongJi(temp.TongJiKey);
                    };
                }
                else
                {
                    UIButton uiBtn = btn.GetComponent<UIButton>();
                    EventDelegate.Add(uiBtn.onClick, () => 
                    { 
                        AudioManager.Instance.PlayAudio(temp.SEID);
                        SendTongJi(temp.TongJiKey);
                    });
                }
            }
        }
    }

    /// <summary>
    /// Calls to this method are compiled only when the UNITY_EDITOR1 symbol is defined.
    /// </summary>
    [Conditional("UNITY_EDITOR1")]
    static void CheckIsButton(BtnSE se, UIButton btn)
    {
        if (btn == null)
        {
            UnityEngine.Debug.Log("非按钮上挂载音效,id： " + se.ID + " 路径: "
                + se.Path);
        }
    }

    public static void SendTongJi(string key)
    {
        // Null or empty keys are skipped, so rows without an analytics key only play their sound.
        if (!string.IsNullOrEmpty(key))
        {
            AndroidSDK.SendEvent(key);
        }
    }
}
