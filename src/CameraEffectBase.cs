/*
 * Base for camera effects: Load is an optional empty hook, and subclasses must supply Show, Hide
 * and Clear.
 */
using UnityEngine;

public abstract class CameraEffectBase {	
	
	public virtual void Load(){
	}
	
	public abstract void Show();
	
	public abstract void Hide();
	
	public abstract void Clear();
}
