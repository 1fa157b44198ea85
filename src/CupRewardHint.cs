/*
 * Shows a bubble of reward item icons above a point. Awake caches the chest transforms, takes a
 * slot width from the first chest plus gap, and hides the hint by scaling it to zero. Pop scales
 * it back, places the bubble, and centers one icon per id in a row above it, finding each sprite
 * through the Prop and Img tables. The bubble is then sized to the row.
 */
using UnityEngine;
using System.Collections.Generic;

public class CupRewardHint : MonoBehaviour
{
    static int chestWidth;
    public int gap = 5;
    public UISprite talkBack;
    public UISprite[] chests;
    Transform hintTrans;
    Transform backTrans;
    Transform[] tempTrans;

    bool isCached;

    public void Awake()
    {
        hintTrans = this.transform;
        backTrans = talkBack.transform;
        int n = chests.Length;
        tempTrans = new Transform[n];
        for (int i = 0; i < chests.Length; i++)
        {
            tempTrans[i] = chests[i].transform;
        }
        chestWidth = chests[0].width + gap;

        Stop();
    }

    public void Enable(bool visible)
    {
        this.gameObject.SetActive(visible);
    }

    public void Pop(List<int> datas, Vector3 flowPos)
    {
        hintTrans.localScale = Vector3.one;
        backTrans.localPosition = flowPos + Vector3.up * 17;
        Vector3 pos = backTrans.localPosition;
        pos.y += talkBack.height / 2 + 27;

        int n = datas.Count;
        bool isEven = n % 2 == 0;//偶数
        // -n / 2 is integer division: with n = 3 and width 45, baseX is -45 and icons sit at -45,
        // 0, 45. With n = 4, baseX is -90 + 22 = -68.
        float baseX = -n / 2 * chestWidth;
        if (isEven)
        {
            baseX += chestWidth / 2;
        }

        Vector3 temp = pos;
        int width;
        bool visible = false;
        for (int i = 0; i < chests.Length; i++)
        {
            visible = i < n;
            if (visible)
            {
                int img = CsvTable<Prop>.GetRow(datas[i]).ImgID;
                string icon = CsvTable<Img>.GetRow(img).Name;
                chests[i].spriteName = icon;
                temp.x = pos.x + baseX + i * chestWidth;
                tempTrans[i].localPosition = temp;
            }
            chests[i].gameObject.SetActive(visible);
        }
        width = chestWidth * n;
        talkBack.width = width;
    }

    public void Stop()
    {
        hintTrans.localScale = Vector3.zero;
    }
}
