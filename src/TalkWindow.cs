/*
 * Pops the dialogue window in with a TalkPopEffect built in Start and stepped each frame.
 */
using UnityEngine;

public class TalkWindow : MonoBehaviour 
{
	public Transform window;
	public TalkPopEffect windowPop;

	public float duration = 0.2f;

	// Use this for initialization
	void Start () 
	{
		windowPop = new TalkPopEffect (window, duration);	
	}

	void Update () 
	{
		windowPop.Update ();		
	}

	public void Pop()
	{	
		windowPop.Play ();
	}
}
