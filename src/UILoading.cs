using UnityEngine;

/// <summary>
/// 加载界面 
/// </summary>
public class UILoading : UIBarLoading
{
    public UILabel lbTitle;
    public UILabel lbWarning;
    public UILabel lbHint;
    //初始化的时候从文件中读出来，随机展示一个
    private string[] lines;
    public override void OnLoad()
    {
        base.OnLoad();
        string filePath = "LoadingHint";
        TextAsset txt = Resources.Load<TextAsset>(filePath);
        // Splitting on '\n' leaves any trailing '\r' in each line's text.
        lines = txt.text.Split('\n');
        lbTitle.text = lines[0];
        lbWarning.text = lines[2];
    }
    public override void OnShow()
    {
        base.OnShow();

        bar.finished += Hide;

        SetRandHint();
    }
    /// <summary>
    /// 设置加载提示信息
    /// </summary>
    private void SetRandHint()
    {
        // Integer Random.Range excludes its maximum. Example: a file of 7 lines gives hint index
        // 4, 5 or 6.
        int rand = UnityEngine.Random.Range(UILoading.Start, lines.Length);
        lbHint.text = lines[rand];
    }
    protected override void OnDisable()
    {
        base.OnDisable();
    }
}
