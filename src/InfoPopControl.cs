/*
 * Caches one PopInfo per InfoPopType and shows it in the UIBulletin popup. Entries come from
 * outside through the public Load, which adds or replaces. If Pop finds no entry for a type, it
 * builds one from the MainConfig row keyed by the enum's integer value; later Pops reuse the
 * cached entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class InfoPopControl : MonoBehaviour
{
    public static InfoPopControl instance;
    private UIBulletin bulletin;
    private Dictionary<InfoPopType, PopInfo> infos;

    void Awake()
    {

        instance = this;
        infos = new Dictionary<InfoPopType, PopInfo>(3);
    }

    private PopInfo Load(MainConfig config, string extra)
    {
        PopInfo info = new PopInfo();
        info.title = config.Des;
        int id = -1;
        string rawContent;
        // A numeric StrValue is treated as a localized text id; any other value is used as the
        // text itself.
        if (int.TryParse(config.StrValue, out id))
        {
            rawContent = MulLan.GetText(id);
        }
        else
        {
            rawContent = config.StrValue;
        }
        string content = rawContent + extra;
        // Turns the two-character sequence backslash-n from the config text into a real line
        // break.
        content = content.Replace("\\n", "\n");
        info.content = content;
        return info;
    }

    public void Load(PopInfo info, InfoPopType type)
    {
        if (infos.ContainsKey(type))
        {
            infos[type] = info;
        }
        else
        {
            infos.Add(type, info);
        }
    }
    public void Pop(InfoPopType type)
    {
        if (bulletin == null) bulletin = UIManager.GetUI<UIBulletin>(true);

        if (!infos.ContainsKey(type))
        {
            MainConfig config = CsvTable<MainConfig>.GetRow((int)type);
            string extra = string.Empty;
            if (type == InfoPopType.About)
            {
                // Only the About popup has the bundle version appended, as v followed by the
                // version.
                extra = string.Format("v{0}", CurrentBundleVersion.version);
            }
            PopInfo info = Load(config, extra);
            infos.Add(type, info);
        }
        PopInfo value = infos[type];
        bulletin.titleLabel.text = value.title;
        bulletin.contentLabel.text = value.content;
        bulletin.FixCollider();
        bulletin.OnPopIn();
    }

    /// <summary>
    /// 内容超长调用，记得调整框的大小
    /// </summary>
    /// <param name="title"></param>
    /// <param name="content"></param>
    public void Pop(string title, string content)
    {
        // Nothing is shown while the confirm dialog is on screen; otherwise
        // PopupControl.instance.PopOut runs before the labels are filled.
        if (UIManager.GetUI<UIDialog>(true).InShowing()) return;

        if (bulletin == null) bulletin = UIManager.GetUI<UIBulletin>(true);
        PopupControl.instance.PopOut();
        bulletin.titleLabel.text = title;
        bulletin.contentLabel.text = content;
        bulletin.FixCollider();
        bulletin.OnPopIn();
    }
    public void HidePurchaseFail()
    {
        UIGlobal.Hide<UIBulletin>();
    }
}
