/*
 * Shows an elimination hint and advances a text countdown on lbSecs every frame.
 */
using UnityEngine;

public class WeedOutStatus : MonoBehaviour
{
    public UILabel lbHint;
    public UILabel lbSecs;
    public UILabel lbWarn;
    public TextCd cd;
    public float warningTime = 3f;

    int lastWeedOne = -1;
    


    void Awake()
    {
        cd = new TextCd(lbSecs, Vector3.one, Vector3.one * 0.9f);
        cd.isRealTime = false;
    }


    void OnEnable()
    {
      
    }

    public void UpdateHint(int weedOne)
    {
        // The text is rewritten only when weedOne changes. It shows weedOne minus 1, e.g. 6 gives
        // 5; at 3 or below, a fixed final-countdown message appears instead.
        if (lastWeedOne != weedOne-1)
        {
            lastWeedOne = weedOne - 1;
            if (lastWeedOne <= 3)
                lbHint.text = "最后一次倒计时";

            else
                lbHint.text = string.Format("即将淘汰第{0}名", lastWeedOne);
        }
    }

    void Update()
    {
        cd.Update();
    }
}
