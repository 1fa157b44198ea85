/*
 * On Start, sets the label's text to entry 70 from MulLan.
 */
using UnityEngine;

public class SkipLan : MonoBehaviour 
{
    public UILabel Label;

    void Start() 
    {
        string str = MulLan.GetText(70);
        Label.text = str;
    }
}
