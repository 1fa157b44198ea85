/*
 * Base for lottery pages, holding their root object and panel, with empty enable hooks.
 */
using UnityEngine;

public class LotteryViewBase
{
	public GameObject view;
    public UIPanel panel;

    public virtual void OnEnable()
    {
    }

	public virtual void OnDisable()
    {
    }
}
