/*
 * Failure settle panel with jump entries. Own shows the failure reason and sets a chapter flag for
 * certain level ids. It then builds one entry per fail entry id of the current level. Each entry's
 * button leaves the race and jumps to the UI named in the StoryUI row for its id.
 */
using UnityEngine;

public class FailEntry
{
    public int uiID;
    public string msg;
    public int iconID;
    
}

[System.Serializable]
public class FailEntryControl
{
    public GameObject entryPrefab;
    public ContainerHLayout layout;

    public void Show(int[] entryIDs)
    {
        // entryIDs must not be null. An empty array leaves the layout untouched.
        if (entryIDs.Length <= 0)
            return;
        GameObject parent = layout.gameObject;        

        for (int i = 0; i < entryIDs.Length; i++)
        {
            FailEntry data = ResultControl.instance.GetData(entryIDs[i]);
            // Ids with no matching FailEntry are skipped.
            if (data == null)
                continue;
            GameObject entry = NGUITools.AddChild(parent, entryPrefab);
            Show(entry, data);
        }
        // Reposition runs once, after all the entries have been added.
        layout.Reposition();
        
    }

    void Show(GameObject obj,FailEntry data)
    {
        UIButton jump = obj.GetComponent<UIButton>();
        // The lambda captures this entry's data, so each button jumps to its own uiID.
        EventDelegate.Add(jump.onClick, () => { JumpToScene(data.uiID);});
        Transform t = obj.transform;
        if (data.iconID > 0)
        {
            UISprite icon = t.FindChildWidget<UISprite>("Icon");
            if (icon != null)
            {
                string name = CsvTable<Img>.GetRow(data.iconID).Name;
                icon.spriteName = name;
                icon.MakePixelPerfect();
            }
        }
    }

    void JumpToScene(int uiID)
    {
        string scene = CsvTable<StoryUI>.GetRow(uiID).UI;
        UIChange.instance.LoadAys(ResultControl.LeaveRace, () => { UIChange.instance.JumpTo(scene); });
        
    }


}

class UISettleFail : UISettlement
{
    public UILabel lbReason;
    public FailEntryControl entryControl;
    public GameObject btnShareObj;

    public override void OnLoad()
    {
        base.OnLoad();
        btnShareObj = transform.Find("BtnShare").gameObject;
        btnShareObj.SetActive(false);
    }
    public override void Own(ref RewardInfo info)
    {
        base.Own(ref info);
        lbReason.text = info.result;
        int levelid = GKManager.CurGKId();
        // Ids 4019 to 4026 set Chapter1_1 to Chapter1_8 to 1; for example, 4021 writes Chapter1_3.
        // The success panel sets the same keys to 0.
        if (levelid > 4018 && levelid < 4027)
        {
            int res = levelid - 4018;
            string levelstr = "Chapter1_" + res;
            PlayerPrefs.SetInt(levelstr, 1);
           
        }
        int[] entrys = CsvTable<Level>.GetRow(RaceLevel.Need.id).FailEntrys;
        entryControl.Show(entrys);
    }
	public void BackToMap()
	{
		UIChange.instance.LoadAys(ResultControl.LeaveRace, ResultControl.ToMap);
	}

    public override void OnShow()
    {
        base.OnShow();
        Tutorial.instance.Enter(this);
    }
}
