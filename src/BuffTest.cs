/*
 * Keyboard hooks checked in Update. Key 1 adds a revive, key 2 uploads a sample level-video
 * record, and key 4 resumes shooting with the saved weapon. F2 toggles an HP label that OnGUI
 * draws.
 */
using UnityEngine;

public class BuffTest : MonoBehaviour
{
    private float EndPos;

    public CarLevel Lev;

    public bool showHp = false;
    private void Start()
    {

    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            Save.GetPackData().ReviveCount ++;
        }

        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            GKVideoItem item = new GKVideoItem();
            item.gkId = 1;
            item.field = string.Empty;
            item.title = "第一关";
            item.value = 100000;
            item.unit = "分";
            item.sortType = 1;
            item.url = "12345/12340";
            string json = JsonManager.ObjectToString(item);
            // The uploaded text is the url, an @ separator, then the item's JSON, for example
            // "12345/12340@{...}".
            json = item.url + "@" + json;
            GKVideo.UploadingGKVideo(json);
        }

        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
        }

        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            ShootManager.Instance.ContinuePlayerShoot(Save.GetWeaponSaveData().CurrentId);
        }

        if (Input.GetKeyDown(KeyCode.F2))
        {
            showHp = !showHp;
        }

        if (Input.GetMouseButtonDown(0))
        {
            
        }
    }

    private void callBack(httpReponceCode code, string obj)
    {
        if (code == httpReponceCode.success)
        {
            // Only a success code is parsed, and any other code is ignored; err is set to 0 on the
            // parsed copy before gkId, title and value are logged.
            Message<UploadVideoPostResponse> back = JsonManager.StringToObject<Message<UploadVideoPostResponse>>(obj);
            back.err = 0;
            Debug.Log("Info: GKId:" + back.data.gkId + " Title:" + back.data.title + " Score:" + back.data.value);
        }
    }

    void CreateBuffObj()
    {
    }

    void OnGUI()
    {
        if (showHp)
        {
            PlayerObject mPlayer = PlayerManager.GetPlayer();
            if (mPlayer != null)
            {
                // Draws current over max HP, for example "80/100", at 100,100 only while showHp is
                // on and a player exists.
                GUI.Label(new Rect(100, 100, 300, 300), mPlayer.HP.ToString() + "/" + mPlayer.MaxHP);
            }
        }
    }

}
