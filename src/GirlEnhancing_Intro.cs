/*
 * Serializable UI groups for a girl card: GirlIntro holds the level label and name image, and
 * GirlCDUpgrade shows the current cooldown and, when there is one, the next level's.
 */
using System;
using UnityEngine;

[Serializable]
public class GirlIntro {
    public UILabel lbLv;
    public UISprite imgName;
}

[Serializable]
public class GirlCDUpgrade {
    public UILabel lbCur;
    public UILabel lbNext;
    public GameObject nextPart;
    public const string SecFormat = "{0}秒";
    
    Transform group;
    Vector3 upgradePos;
    UILabel lbIntro;
    int width;

    public void Init() {
        group = lbCur.transform.parent;
        upgradePos = group.localPosition;
        UIWidget[] ws = nextPart.GetComponentsInChildren<UIWidget>(true);
        foreach (var w in ws) {
            width += w.width;
        }
        // Half the summed widths of the next-value widgets; when next is not positive, Show shifts
        // the group right by this. Init must precede Show.
        width /= 2;
    }

    public void Show(float cur, float next = -1) {
        this.lbCur.text = string.Format(SecFormat, cur);
        bool b = next > 0;
        if (b) {
            this.lbNext.text = string.Format(SecFormat, next);
            group.localPosition = upgradePos;
        }
        else {
            group.localPosition = upgradePos + Vector3.right * width;
        }
        this.lbNext.cachedGameObject.SetActive(b);
    }
}
