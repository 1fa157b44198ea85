/*
 * A click on the given button advances a wrapping counter, passes the new state to
 * CamerFollow.ChangeCamer and swaps the button sprite to the name at that index, so each name in
 * pics is one camera state.
 */
using UnityEngine;

public class Style
{
    public string name;
    public int index;
}

public class StateChange
{
    protected int max;
    public int choose { get; private set; }

    public StateChange(int start, int count)
    {
        choose = start;
        max = count;
    }

    public virtual int OnChange()
    {
        // Increments, then wraps with modulo: with count 2, choose goes 0, 1, 0, 1.
        choose++;
        choose %= max;
        return choose;
    }
}

public class AspectChange
{
    public StateChange core { get; private set; }
    UISprite img;
    string[] pics;

    public AspectChange(GameObject btn,params string[] pics)
    {
        this.pics = pics;
        int length = pics.Length;

        core = new StateChange(0, length);
        img = btn.GetComponent<UISprite>();
        UIEventListener.Get(btn).onClick += ChangeAspect;
    }

    void ChangeAspect(GameObject obj)
    {
        int state = core.OnChange();
        state = Mathf.Clamp(state, 0, pics.Length);
        CamerFollow.ChangeCamer(state);
        if (img != null)
        {
            img.spriteName = pics[state];
        }
    }
}
