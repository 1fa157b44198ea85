/*
 * Success settle panel. Own sets the cup's star level from the reward level and shows the result
 * text. Continue moves the player on based on the latest level. DealWithNextStepOfLevel leaves the
 * race, then goes to the driver screen, the car shop, the map or the main screen depending on that
 * level id.
 */
using UnityEngine;

public class UISettleSuccess : UISettlement
{
    public CupStatusBase cup;
    public UILabel lbResult;
    public UIButton btnContinue;
    public UIButton btnUploadVideo;
    public GameObject btnShareObj;

	public override void OnLoad ()
	{
		base.OnLoad ();
        btnShareObj = transform.Find("Btns/BtnShare").gameObject;
        btnShareObj.SetActive(false);
        EventDelegate.Add(btnContinue.onClick, Continue);
        EventDelegate.Add(btnUploadVideo.onClick, UploadVideo);
	}

    void UploadVideo()
    { 
    }

    public static void DealWithNextStepOfLevel()
    { 
        int gkid = UIMap.GetLastestLevelByCal();
        Debug.Log("CurGKId="+gkid);
        if (gkid > 0)
        {			
			// Checked in order: 4014 goes to the driver screen, 4019 to the car shop, any other id
			// above 4017 to the map, and the rest to main. For example, 4018 reaches the map.
			if(gkid == 4014)
			{
				UIChange.instance.LoadAys(ResultControl.LeaveRace, ResultControl.ToDriver);
			}
			else if(gkid == 4019)
			{
				
				// Only during story tutorial 6083 is the player's car restored and story checks
				// switched on before going to the car shop.
				if(StoryCondition.IsInStoryTutorial(6083))
				{
					PlayerManager.GetPlayer().recoveryBeforeChangeCarInEndGame();
					StoryCondition.isBeginCheck = true;
				}
				UIChange.instance.LoadAys(ResultControl.LeaveRace, ResultControl.ToCarShop);
			}
			else if (gkid > 4017)
			{
				UIChange.instance.LoadAys(ResultControl.LeaveRace, ResultControl.ToMap);
			}
			else
				UIChange.instance.LoadAys(ResultControl.LeaveRace, ResultControl.ToMain);
		}
		else
		{ 
            Debug.LogError("Error GK ID");
        }            
    }

    void Continue()
    {
        DealWithNextStepOfLevel();
            
    }

	public override void Own (ref RewardInfo info)
	{
		base.Own (ref info);
        int a = (int)info.RewardLevel;
        cup.starLevel = a;
		lbResult.text = info.result;
        int levelid = GKManager.CurGKId();
        // Same id range as the fail panel, but here the Chapter1_ key is set to 0; for example,
        // 4020 writes Chapter1_2.
        if (levelid > 4018 && levelid < 4027)
        {
            int res = levelid - 4018;
            string levelstr = "Chapter1_" + res;
            PlayerPrefs.SetInt(levelstr, 0);            
        }
	}
    public void OnShare()
    {
        
    }

    public override void OnShow()
    {
        base.OnShow();
        Tutorial.instance.Enter(this);
    }

}
