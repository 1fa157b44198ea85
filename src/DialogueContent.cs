using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base for dialogue content; each subclass holds the dialogue player that runs it and fills the
/// box when shown.
/// </summary>
public abstract class DialogueContent
{
    /// <summary>
    /// Dialogue player that runs this content.
    /// </summary>
    public DialoguePlay m_cDialoguePlay;

    /// <summary>
    /// ダイアログが表示される段階で、そのダイアログに準ずる内容を表示する
    /// </summary>
    /// <param name="uiLabelList">UILabelのList</param>
    /// <param name="backGround">バックグラウンドのオブジェクト</param>
    /// <param name="spec">背景アニメーションの特殊分岐。指定しなければnull</param>
    public abstract void Show(List <UILabel> uiLabelList, GameObject backGround, BackGroundSpec spec);
}
