using UnityEngine;

/// <summary>
/// The box of one dialogue: built from the prefab of its kind (UI/Plot/AsideUI for an aside,
/// UI/Plot/Ask for options, UI/Plot/DialogueUI otherwise) under the dialogue root. Each Show puts
/// the next page of Content in its "Content" label (options go to the Ask buttons); after the
/// last page a Show moves the dialogue on. Clear removes the box. An Auto dialogue turns its own
/// pages, each once the line's SleepTime has passed; CanScale pops the box in, IsFinger shows its
/// "Finger", ModelId puts that model in it at ModelScale.
/// </summary>
public class DialogueBackGround
{
    private BackGroundSpec m_Spec;
    private GameObject m_Root;
    private GameObject m_Box;
    private int m_Page;
    private float m_PageTime;

    public DialogueBackGround(BackGroundSpec pSpec)
    {
        m_Spec = pSpec;
    }

    public void SetRoot(GameObject pRoot)
    {
        m_Root = pRoot;
    }

    public void Show()
    {
        if (m_Box == null)
        {
            Load();
            m_Page = 0;
            if (m_Spec.PlayType == EndDialogueType.Auto)
                TimeManager.AddTimeBack(AutoShow, 0, 0, -1);
        }

        if (m_Spec.DialogueType == Dialogue.Options)
        {
            ShowOptions();
            return;
        }

        if (m_Page >= m_Spec.Content.Length)
        {
            DialogueManager.Instance.NextDialogue();
            return;
        }

        SetLabel("Name", m_Spec.CharacterName);
        SetLabel("Content", m_Spec.Content[m_Page]);
        m_Page++;
        m_PageTime = Time.time;
        m_Box.SetActive(true);
    }

    private void AutoShow(object[] pParams)
    {
        if (m_Box != null && Time.time - m_PageTime >= DialogueManager.Instance.CurSleepTime)
            Show();
    }

    public void Clear()
    {
        TimeManager.RemoveTimeBack(AutoShow);
        if (m_Box != null)
        {
            GameObject.Destroy(m_Box);
            m_Box = null;
        }
    }

    private void Load()
    {
        string path;
        if (m_Spec.DialogueType == Dialogue.Aside)
            path = "UI/Plot/AsideUI";
        else if (m_Spec.DialogueType == Dialogue.Options)
            path = "UI/Plot/Ask";
        else
            path = "UI/Plot/DialogueUI";

        m_Box = GameObject.Instantiate(Resources.Load(path)) as GameObject;
        if (m_Root != null)
        {
            m_Box.transform.parent = m_Root.transform;
        }
        m_Box.transform.localPosition = Vector3.zero;
        m_Box.transform.localScale = Vector3.one;
        if (m_Spec.CanScale)
        {
            TweenScale zoom = m_Box.AddComponent<TweenScale>();
            zoom.from = Vector3.zero;
            zoom.duration = TalkChara.duration;
        }
        m_Box.transform.Find("Finger").gameObject.SetActive(m_Spec.IsFinger);
        if (m_Spec.ModelId > 0)
        {
            GameObject model = GameObject.Instantiate(Resources.Load(CsvTable<Model>.GetRow(m_Spec.ModelId).AssetPath)) as GameObject;
            model.transform.parent = m_Box.transform;
            model.transform.localScale = Vector3.one * m_Spec.ModelScale;
        }
    }

    private void SetLabel(string pChild, string pText)
    {
        Transform child = m_Box.transform.FindChild(pChild);
        if (child == null)
        {
            return;
        }
        UILabel label = child.GetComponent<UILabel>();
        if (label != null)
        {
            label.text = pText;
        }
    }

    private void ShowOptions()
    {
        AskUI ask = m_Box.GetComponent<AskUI>();
        if (ask != null)
        {
            for (int i = 0; i < ask.AskBtn.Length; i++)
            {
                bool visible = i < m_Spec.Content.Length;
                ask.AskBtn[i].gameObject.SetActive(visible);
                if (visible)
                {
                    ask.AskBtn[i].GetComponentInChildren<UILabel>().text = m_Spec.Content[i];
                }
            }
        }
        m_Box.SetActive(true);
    }
}
