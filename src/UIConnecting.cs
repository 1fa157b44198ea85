/*
 * Shows a connecting popup whose label gains a dot every 0.4 seconds.
 */
using UnityEngine;

public class UIConnecting : PopupBase
{
    public UILabel label;
    private float delta = 0f;


    private int count;
    private string content = "网络通讯中";
    private string str = ".";
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        delta += Time.deltaTime;
        // After content plus four dots, the next tick resets the label to content, so it cycles
        // through one to four dots.
        if (delta >= 0.4f)
        {
            if (count > 3)
            {
                count = 0;
                label.text = content;
            }
            label.text = label.text + str;
            count = count + 1;
            delta = 0;
        }
	}

    public void Show(string content="网络通讯中")
    {
        delta = 0f;
        this.content = content;
        label.text = content;
        OnPopIn(-100000);
    }
}
