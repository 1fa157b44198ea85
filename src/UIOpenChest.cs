/*
 * Lays out up to max chests in a row and tracks when they are opened. Init creates the chest
 * objects once and hooks each chest's opening event. Own assigns the rewards, sets each chest's
 * face and places it, moving start by chestWidth per chest. Opening a chest shows its first prop
 * and reports coin props through gainCoins. allOpened fires once every chest in use is open.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIOpenChest : MonoBehaviour 
{
	public Transform chestCenter;
    
    int openedCount;
    RewardProp[] owns;
    int total;

    public int max = 3;
    List<UIChest> unused;

    public GameObject chestPrefab;
    public UIChestBonus propBonus;

    public System.Action allOpened;
    System.Action<int> lp;
    public event System.Action<int> gainCoins
    {
        add { lp += value; }
        remove { lp -= value; }
    }

    /// <summary>
    /// 箱子宽度
    /// </summary>
    public int chestWidth = 100;

    public void Init()
    {
        unused = new List<UIChest>(max);
        owns = new RewardProp[max];

        for (int i = 0; i < max; i++)
        {
            GameObject obj = NGUITools.AddChild(gameObject, chestPrefab);
            UIChest chest = obj.GetComponent<UIChest>();
            chest.opening += Chest_opened;
            obj.SetActive(false);

            unused.Add(chest);
        }
    }

    public void Hide()
    {
        for (int i = 0; i < total; i++)
        {
            unused[i].Hide();
        }
    }

    void Chest_opened(int seq)
    {
        // seq is the chest's index from Own, so it indexes both owns and unused. Only the first
        // prop in the list is shown.
        PropInfo prop = owns[seq].PropList[0];

        int propID = prop.PropId;
        Prop propData = CsvTable<Prop>.GetRow(propID);
        int imgID = propData.ImgID;
        string img = CsvTable<Img>.GetRow(imgID).Name;

        unused[seq].bonus.Set(img, prop.PropCount);
		// Props whose Type is 6 are the coin case.
		bool isCoin = propData.Type == 6;
		if (isCoin)
		{
			// lp is invoked without a null check, so gainCoins needs a subscriber before a coin
			// chest is opened.
			lp ( prop.PropCount);
		}
        openedCount++;
        if (openedCount >= total)
        {
            // The count resets so the next round starts from zero.
            openedCount = 0;
            if (allOpened != null)
                allOpened();
        }
    }

    /// <param name="chests"></param>
    /// <param name="start">开始位置</param>
    public void Own( List<RewardProp> chests, ref float start)
    {
        total = chests.Count;
        // Rewards beyond the chest count are dropped; 5 rewards with max 3 use only the first 3.
        total = Mathf.Min(owns.Length, total);

        for (int i = 0; i < total; i++)
        {
            owns[i] = chests[i];
        }

        Vector3 pos = Vector3.zero;
        for (int i = 0; i < total; i++)
        {
            int id = owns[i].Id;
            Prop prop = CsvTable<Prop>.GetRow(id);
            int imgID = prop.ImgID;
            string img = CsvTable<Img>.GetRow(imgID).Name;

            pos.x = start;
            unused[i].SetFace(i, img, pos, chestCenter);

            // start is passed by ref, so the caller gets the x after the last chest; starting at 0
            // with three chests of width 100 leaves 300.
            start += chestWidth;
        }
    }

    public void Show()
    {
        for (int i = 0; i < total; i++)
        {
            unused[i].Show();
        }
    }
}
