using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every started instance adds itself to a shared static list.
/// </summary>
public class UITest : MonoBehaviour {

    public static List<UITest> UITestList = new List<UITest>();
    public UILabel lab;
	// Use this for initialization
	void Start () {
        // Nothing here removes entries, so destroyed instances stay in the list.
        UITestList.Add(this);
	}

    public void SetValue( string pValue)
    {
        ReShow();
    }
	// Update is called once per frame
	void Update () {
	
	}

    public void ReShow()
    {

    }
}
