/*
 * Builds a row of page indicator dots and marks the current page. Load instantiates count dark
 * dots from dotPrefab under dotGroup, centered on its origin, then adds one light dot placed on
 * the chosen page's dot. SwitchTo moves the light dot for pages in range and ignores others.
 * Reflesh shows only the first count dots, and isVisible toggles the whole group.
 */
using UnityEngine;

public class PageDotNavi : MonoBehaviour
{
    static string Dark = "Dian_Up";
    static string Light = "Dian_Down";

    public Transform dotPrefab;
    public float dotWidth = 10;
    protected Transform[] dots;
    int curPage;

    /// <summary>
    /// Dots loaded on ui.
    /// </summary>
    public Transform dotGroup;
	

    Transform lightDot;
    GameObject obj;

    public virtual bool isVisible
    {
        set
        {
            if (null == obj)
            {
                obj = dotGroup.gameObject;
            }
            obj.SetActive(value);
        }
    }

    public virtual void Load(int count, int page)
    {
        bool isEven = count % 2 == 0;//偶数
        // With 4 dots of width 10, baseX is -20 + 5 = -15, giving -15, -5, 5, 15; with 3 dots it
        // is -10, giving -10, 0, 10.
        float baseX = -count / 2 * dotWidth;
        if (isEven)
        {
            baseX += dotWidth / 2;
        }

        dots = new Transform[count];
        Vector3 pos = Vector3.zero;
        for (int i = 0; i < count; i++)
        {
            Transform dot = Instantiate(dotPrefab) as Transform;
            AddChild(dot, dotGroup);

            dot.GetComponent<UISprite>().spriteName = Dark;
            pos.x = i * dotWidth + baseX;
            dot.localPosition = pos;
            dots[i] = dot;
        }
        lightDot = Instantiate(dotPrefab) as Transform;
        lightDot.GetComponent<UISprite>().spriteName = Light;
        AddChild(lightDot, dotGroup);
        curPage = page;
        // page indexes dots unchecked here, so it must lie in 0 to count - 1.
        lightDot.localPosition = dots[curPage].localPosition;
    }
	
    public void Reflesh(int count)
    {
        int n = dots.Length;
        for (int i = 0; i < n; i++)
        {
            dots[i].gameObject.SetActive(i < count);
        }
    }

    static void AddChild(Transform child, Transform parent)
    {
        child.parent = parent;
        child.localScale = Vector3.one;
    }

    public void SwitchTo(int page)
    {
        if (page < dots.Length && page >= 0)
        {
            curPage = page;
            lightDot.localPosition = dots[page].localPosition;
        }
    }

    public bool isSamePage(int newPage)
    {
        return curPage == newPage;
    }

    protected virtual void Update()
    {
    }
}
