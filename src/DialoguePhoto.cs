using UnityEngine;

/// <summary>
/// The portraits beside a dialogue, shared by all dialogues: a "Photo" object under the dialogue
/// root with a left and a right TalkChara. Show puts the Img portraits of the spec on their sides
/// (one id goes to the speaker's side, two go left then right), brightens the speaker, pops a new
/// face, mirrors a portrait whose direct is -1 and clears the other side when asked.
/// </summary>
public class DialoguePhoto
{
    private static DialoguePhoto mInstance;

    public static DialoguePhoto GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = new DialoguePhoto();
        }
        return mInstance;
    }

    private PhotoSpec m_Spec;
    private GameObject m_Photo;
    private TalkChara[] m_Charas;

    public void SetSpec(PhotoSpec pSpec)
    {
        m_Spec = pSpec;
    }

    public void SetRoot(GameObject pRoot)
    {
        if (m_Photo == null)
        {
            m_Photo = new GameObject("Photo");
            m_Charas = new TalkChara[2];
            m_Charas[(int)PhotoPos.Left] = CreateChara("Left");
            m_Charas[(int)PhotoPos.Right] = CreateChara("Right");
        }
        m_Photo.transform.parent = pRoot.transform;
        m_Photo.transform.localPosition = Vector3.zero;
        m_Photo.transform.localScale = Vector3.one;
    }

    private TalkChara CreateChara(string pName)
    {
        GameObject go = new GameObject(pName);
        go.transform.parent = m_Photo.transform;
        go.AddComponent<UISprite>();
        return go.AddComponent<TalkChara>();
    }

    public void Show()
    {
        if (m_Photo == null || m_Spec == null || m_Spec.IdArray == null)
        {
            return;
        }
        m_Photo.SetActive(true);

        int speaker = (int)m_Spec.Pos;
        bool[] used = new bool[2];
        for (int i = 0; i < m_Spec.IdArray.Length && i < 2; i++)
        {
            int side = m_Spec.IdArray.Length == 1 ? speaker : i;
            Img img = CsvTable<Img>.GetRow(m_Spec.IdArray[i]);
            if (img == null)
            {
                continue;
            }
            TalkChara chara = m_Charas[side];
            chara.Change(img.Name, "Altas/" + img.Altas);
            if (chara.isChanged)
            {
                chara.Pop();
            }
            bool mirror = m_Spec.DirectArray != null && i < m_Spec.DirectArray.Length && m_Spec.DirectArray[i] < 0;
            chara.transform.localScale = new Vector3(mirror ? -1 : 1, 1, 1);
            used[side] = true;
        }

        for (int side = 0; side < 2; side++)
        {
            if (!used[side] && m_Spec.CanClear)
            {
                m_Charas[side].Hide();
            }
            m_Charas[side].Focus(side == speaker);
        }

        if (m_Spec.CanVibrate)
        {
            Handheld.Vibrate();
        }
    }

    public void Hide()
    {
        if (m_Photo != null)
        {
            m_Photo.SetActive(false);
        }
    }
}
