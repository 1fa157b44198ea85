using UnityEngine;
using System.Threading;

/// <summary>
/// Holds a thread field that nothing here starts.
/// </summary>
public class TrackTest : MonoBehaviour {

    Thread m_MyThread;

    
	// Use this for initialization
	void Start ()
    {
        
	}
	
	// Update is called once per frame
	void Update ()
    {

	}
}
