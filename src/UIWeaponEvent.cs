/*
 * Base for weapon-screen parts that listen on the shared RechangeWeaponNotification. Handlers
 * added through AddEventHandler are recorded, so ClearEventHandler can unregister all of them.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIWeaponEvent : MonoBehaviour {
	public RechangeWeaponNotification center;
	public Dictionary<string, MyEventHandler> handlers;
	
	public void Init(){
		handlers = new Dictionary<string, MyEventHandler>();
		center = RechangeWeaponNotification.GetInstance ();
	}
	
	public void ClearEventHandler(){
		foreach(KeyValuePair <string,MyEventHandler> pair in handlers) 
		{
			center.RemoveEventHandler(pair.Key, pair.Value);
		}
	}
	
	/// <summary>
	/// Needs Init first. Dictionary.Add throws if the same name is added twice without a new Init.
	/// </summary>
	public void AddEventHandler(string name, MyEventHandler handler){
		center.AddEventHandler (name, handler);
		handlers.Add (name, handler);
	}

	public virtual void RechangeWeapon(object sender, EventArgsData e){

	}
}
