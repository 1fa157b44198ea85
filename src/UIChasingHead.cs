/*
 * On enable, picks a head image id and sets the sprite from the Img table at 0.8 pixel-perfect
 * scale. In race levels it uses the rival girl's HeadID, or 511 if she has no row; otherwise it
 * asks the first NPC.
 */
using UnityEngine;

public class UIChasingHead : MonoBehaviour
{
    public UISprite imgHead;
    int m_UIHeadId = 501;

    void OnEnable()
    {
        // If no sprite is assigned, it falls back to the child named Head.
        if (imgHead == null)
        {
            imgHead = transform.FindChild("Head").gameObject.GetComponent<UISprite>();
        }

        GKObject m_GK = GKManager.CurGKObject();
        if (m_GK != null && m_GK.gkType == GKType.Race)
        {
            TechGirl m_Model = CsvTable<TechGirl>.GetRow(JinJiMatch.rivalData.girlID);
            if (m_Model != null)
                m_UIHeadId = m_Model.HeadID;

            else
                m_UIHeadId = 511;//默认的头像ID； 
        }
        else
            m_UIHeadId = NPCManager.GetFirstNPCActor().GetUIHeadId();

        UpdateImg(m_UIHeadId);
    }

    public void UpdateImg(int id)
    {
        imgHead.spriteName = CsvTable<Img>.GetRow(id).Name;
        imgHead.MakePixelPerfect(0.8f);
    }
}
