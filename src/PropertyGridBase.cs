/*
 * Shows a labelled bar whose width is cur / max times the bar width read on the first call,
 * floored; cur is also printed.
 */
using UnityEngine;

public class PropertyGridBase : MonoBehaviour
{
	public UILabel lbHead;
	public UISprite bar;
	public UILabel lbProgress;
	protected int maxWidth;
    public void Reflesh(ProgressPresentData data)
	{
		if (maxWidth <= 0) {
			maxWidth = bar.width;
		}
		lbHead.text = data.head;
        bar.width = Mathf.FloorToInt(data.cur / data.max * maxWidth);
        lbProgress.text = data.cur.ToString();
	}
}
