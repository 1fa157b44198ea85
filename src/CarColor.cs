/*
 * Singleton that flashes the materials of listed transforms toward red. Execute starts a tween for
 * each active entry of ObjectList. When a tween ends, OnComplete restores the color from ColorList
 * at the same index, so the two lists must be filled in step. Clear empties both.
 */
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class CarColor
{
    private CarColor()
    {
        ObjectList = new List<UnityEngine.Transform>();
        ColorList = new List<UnityEngine.Color>();
    }
    public static CarColor Instance = new CarColor();

    public List<UnityEngine.Transform> ObjectList;
    public List<UnityEngine.Color> ColorList;
    private UnityEngine.Color end = new UnityEngine.Color(1f, 0f, 0f);

    private Tweener tweener;

    public void Clear()
    {
        ObjectList.Clear();
        ColorList.Clear();
    }

    public void Execute()
    {
        for (int i = 0; i < ObjectList.Count; i++)
    {
            if (ObjectList[i].gameObject.activeSelf)
            {
                GradualChange(ObjectList[i], i, 0.4f);
            }
        }
    }

    private void GradualChange(UnityEngine.Transform _transform, int _index, float _animTime = 0.4f)
    {
            // The transform and its index travel as completion parameters; the tweener field keeps
            // only the most recently started tween.
            tweener = HOTween.To(_transform.renderer.material, _animTime,
             new TweenParms().Prop("color", end)
             .AutoKill(true)
             .Ease(EaseType.EaseInCubic)
             .Loops(1, LoopType.Yoyo)
            .OnComplete(OnComplete, _transform, _index)
            );
    }

    private void OnComplete(TweenEvent pData)
    {
        if ((UnityEngine.Transform)((object[])pData.parms)[0] != null)
    {
            ((UnityEngine.Transform)((object[])pData.parms)[0]).renderer.material.color = ColorList[(int)((object[])pData.parms)[1]];
        }
    }
}
