/*
 * Runs the dialogue screen from the Resources text "Conversion"; Start loads it and shows the
 * first line. Talk puts the speaker on the left or right portrait and dims the previous speaker
 * when the side changes. It plays the portrait and window pops when the portrait changed. An empty
 * or Aside character hides both portraits, and the message label is set in every case.
 */
using UnityEngine;

public class UIConversion : MonoBehaviour
{
    const string SideL = "L";
    const string SideR = "R";
    const string Aside = "Aside";

    Sentence sentence;
    ConversionAnalysis analysis;
    TalkChara say;
    TalkChara lastSay;

    string lastSide;
    string lastchara;

    public UILabel msg;

    public TalkChara left;
    public TalkChara right;

    public TalkWindow window;
    // Use this for initialization
    void Start()
    {
        analysis = new ConversionAnalysis();
        analysis.Begin("Conversion");

        TalkNext();
    }
	
    void TalkNext()
    {
        if (analysis.isEnd)
        {
            return;
        }
        analysis.SetNext();
        Sentence sentence = analysis.next;

        Talk(sentence.img, sentence.altas, sentence.msg, sentence.side);
    }


    // Update is called once per frame
    void Update()
    {
		
    }

    public void Talk(string character, string altas, string msg, string side)
    {
        if (character == string.Empty || character.Trim() == Aside)
        {
            left.Hide();
            right.Hide();
            lastSay = null;
        }
        else
        {
            // Any side other than exactly "L" goes to the right portrait.
            say = side == SideL ? left : right;
            if ((lastSide != side) && (null != lastSay))
            {
                lastSay.Focus(false);
            }
            say.Focus(true);
            say.Change(character, altas);
            if (say.isChanged)
            {
                say.Pop();
                window.Pop();
            }
            lastSay = say;
        }


        lastSide = side;
        lastchara = character;
        this.msg.text = msg;
    }
}
