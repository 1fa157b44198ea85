/*
 * Spreads a number of instantiate callbacks over coroutine frames, then raises onFinished and can
 * remove itself.
 */
using UnityEngine;
using System.Collections;
using System;

public class FrameInstantiate : MonoBehaviour {

	public bool destroyAfterLoad;
	public int preloadFrames = 10;

	public event System.Action onFinished;

	private System.Action onInstantiate;

	public void Preload(int amount, System.Action instantiate)
	{
		onInstantiate = instantiate;
		Task task = new Task(Load(amount));
	}

	
	IEnumerator Load(int count)
	{
		int remainder;
		// Splits count into preloadFrames groups and adds the remainder to the last group. For
		// example, 23 over 10 gives 2 per group and 5 in the last.
		int numPerFrame = Math.DivRem(count, preloadFrames , out remainder); 
		for (int i = 0; i < preloadFrames; i++)
		{
			int numThisFrame = numPerFrame;
			if (i == preloadFrames -1)
			{
				numThisFrame += remainder;
			}
			for (int n = 0; n < numThisFrame; n++)
			{
				onInstantiate();
				
				// Each callback is followed by its own yield, so every call lands on a separate
				// frame.
				yield return null;
			}
		}
		if (onFinished != null)
		{
			onFinished();
		}
		if (destroyAfterLoad)
		{
			Destroy(this);
		}
	}
}
