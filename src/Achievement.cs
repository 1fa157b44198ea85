/*
 * Displays one achievement row with a label for current progress, a "/max" label and a progress
 * bar. Below the target, the reward group is shown; once reached, a finish button replaces it.
 * Clicking that button (hooked up in Start) calls Finished, which raises getBonus with the
 * reward's type and count, then finishedAchievement with the row id.
 */
using UnityEngine;

public class Achievement : MonoBehaviour
{
    int cur;
    int max;

    public UILabel progressLabel;

    public UILabel maxLabel;

    public UIProgressBar bar;

    /// <summary>
    /// 成就系统标号
    /// </summary>
    public int seq;

    public int id;

    AchieveBonus bonus;

    /// <summary>
    /// 进行中的显示物
    /// </summary>
    public GameObject bonusGroup;

    /// <summary>
    /// 完成的显示物
    /// </summary>
    public GameObject finishBtn;

    void Awake()
    {
    }

    void Start()
    {
        UIButton btn = finishBtn.GetComponent<UIButton>();
        // Start registers the click handler, so finishBtn must be assigned before this component
        // starts.
        EventDelegate.Add(btn.onClick, Finished);
    }

    public event System.Action<string, int> getBonus;

    public event System.Action<int> finishedAchievement;

    public void Finished()
    {
        if (getBonus != null)
        {
            getBonus(bonus.bonusType, bonus.count);
        }

        if (finishedAchievement != null)
        {
            finishedAchievement(id);
        }
    }

    public void Show(int id, string description, int cur, int max)
    {
        this.cur = cur;
        this.max = max;

        // Reaching or passing the target counts as done: cur 5 with max 5 shows the finish button
        // and hides bonusGroup.
        bool isFinished = this.cur >= this.max;

        progressLabel.text = cur.ToString();
        maxLabel.text = "/"+ max.ToString();
        // The 1.0f factor forces float division, so cur 3 with max 10 gives a bar value of 0.3
        // instead of the integer result 0.
        bar.value = cur * 1.0f / max;

        bonusGroup.SetActive(isFinished == false);
        finishBtn.SetActive(isFinished);

        this.id = id;
    }

    public void Show(AchievementData data)
    {
        Show(data.id, data.description, data.curProgress, data.max);
        SetVisible(true);
    }

    public void SetVisible(bool value)
    {
        this.gameObject.SetActive(value);
    }
}
