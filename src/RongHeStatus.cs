using UnityEngine;

/// <summary>
/// The hint under the fusion slots: which grade the chosen parts fuse into and at what rate, then
/// the success text in that grade's colour.
/// </summary>
public class RongHeStatus : MonoBehaviour
{
    public UILabel lbHint;

    public PJGlobal.PJColor nextColor { get; private set; }

    public bool isVisible
    {
        set { lbHint.cachedGameObject.SetActive(value); }
    }

    public void Init()
    {
        nextColor = PJGlobal.instance.GetColor(PJGlobal.instance.colors[0]);
        isVisible = false;
    }

    public void HintFor(int pColor)
    {
        nextColor = PJGlobal.instance.GetColor(PJGlobal.instance.GetNext(pColor));
        RongHeOption option = new RongHeControl().GetColor(pColor);
        lbHint.color = nextColor.value;
        lbHint.text = string.Format("融合成功率{0}%", option.rate);
    }

    public void HintSuccess()
    {
        lbHint.color = nextColor.value;
        lbHint.text = "融合成功!";
    }
}
