/*
 * Registers HitEnter and HitExit handlers with the shared HitMonsterNotification center and keeps
 * each name-handler pair, so that ClearEventHandler can unregister them later.
 */
using UnityEngine;
using System.Collections.Generic;

public class HitMonsterObserver : MonoBehaviour {
    private HitMonsterNotification center;
    private Dictionary<string, MyEventHandler> handlers;

    /// <summary>
    /// Start works on this static object rather than on the component Unity starts, so the center
    /// and handlers live on Instance.
    /// </summary>
    public static HitMonsterObserver Instance = new HitMonsterObserver();
    
    private void Init()
    {
        handlers = new Dictionary<string, MyEventHandler> ();
        center = HitMonsterNotification.GetInstance();
    }
    
    void Start()
    {
        // Init must run first because it creates the handlers dictionary and fetches the center.
        Instance.Init();
        Instance.AddEventHandler("HitEnter", HitMonsterEnter);
        Instance.AddEventHandler("HitExit", HitMonsterExit);
    }
    public void ClearEventHandler() 
    {
       foreach(var content in handlers)
        {
            center.RemoveEventHandler(content.Key, content.Value);
        }
    }

    public void AddEventHandler(string name,MyEventHandler handler)
    {

        center.AddEventHandler(name, handler);
        // A repeated name makes Dictionary.Add throw ArgumentException after the center has
        // already received the handler.
        handlers.Add(name,handler );
    }

    private void HitMonsterEnter(object sender, EventArgsData e)
    {
    }
    private void HitMonsterExit(object sender, EventArgsData e)
    {
    }

    
}
