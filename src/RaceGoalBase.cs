/*
 * Base race goal HUD: OnLoad sets the title, Begin starts the timer, and OnHide is an override
 * hook.
 */
using Holoville.HOTween;
using UnityEngine;

public class RaceGoalBase : MonoBehaviour
{
    public UILabel titleLabel;
    public UILabel curLabel;
	public Timing timing;

	public virtual void OnLoad(string title,GKObject gk)
    {
        titleLabel.text = title;
    }

    public virtual void Begin()
    {
        timing.Play();
    }

    public virtual void OnHide()
    {}   
}
