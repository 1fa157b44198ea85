/*
 * Handles player renaming through a single shared instance. The first Show loads the random-name
 * list and the banned-word list from rows 1 to 3 of the RenameConfig table. UpLoadName checks a
 * name against the length limit and the banned words; if it passes, it stores the name in the
 * player save, closes the popup and fires the refreshName event. Hide closes the popup and
 * finishes the story action recorded by the second Show.
 */
using System.Collections.Generic;
using UnityEngine;

//非继承MonoBehavior单例使用方法
public class ReNameGlobal
{
    /// <summary>
    /// Set after the first InitWordList so the lists load once; InitWordList appends to nameList,
    /// so a second load would duplicate names.
    /// </summary>
    bool cache;
    private ReNameGlobal() { }

    public static readonly ReNameGlobal instance = new ReNameGlobal();

    private List<string> nameList = new List<string>();
    private List<string> illegal = new List<string>();

    /// <summary>
    /// Static, so Hide passes StoryManager the value from the latest Show(defaultName, storyId).
    /// </summary>
    public static int storyId;

    /// <summary>
    /// 展示RenamePopUi界面
    /// </summary>
    public void Show()
    {
        //Init Words List
        if (!cache)
        {
            InitWordList();
            cache = true;
        }
        UIManager.GetUI<UIReNamePop>(true).Show("请输入名字");
    }
    public void Show(string defaultName,int storyId)
    {
        //Init Words List
        if (!cache)
        {
            InitWordList();
            cache = true;
        }
        UIManager.GetUI<UIReNamePop>(true).Show(defaultName);
        
        ReNameGlobal.storyId = storyId;
    }

    public void Hide()
    {
        UIManager.GetUI<UIReNamePop>(true).OnPopOut();
        StoryManager.FinishAction(storyId, 0,0);
    }

    /// <summary>
    /// 随机选取一个名字
    /// </summary>
    public string RandomName()
    {
        // nameList stays empty until a Show call has loaded it, and indexing an empty list throws.
        int max = nameList.Count;
        int result = Random.Range(0, max);
        return nameList[result];
    }

    /// <summary>
    /// 将策划的非法字库导进来
    /// </summary>
    private void InitWordList()
    {
        List<string> table= new List<string>();
        List<string> surname = new List<string>();
        List<string> illegalWords = new List<string>();

        string reconfig = CsvTable<RenameConfig>.GetRow(1).Content;
        string surnameConfig = CsvTable<RenameConfig>.GetRow(2).Content;
        string illegalConfig = CsvTable<RenameConfig>.GetRow(3).Content;

        // Each row is comma-separated; rows 1 and 2 both become random-name candidates and row 3
        // becomes the banned list.
        table = new List<string>(reconfig.Split(','));
        surname = new List<string>(surnameConfig.Split(','));
        illegalWords = new List<string>(illegalConfig.Split(','));

        nameList.AddRange(table);
        nameList.AddRange(surname);
        illegal = illegalWords;
    }

    /// <summary>
    /// 请求上传
    /// </summary>
    public void UpLoadName(string name)
    {
        Debug.Log("请求上传名字"+name);
        if (CheckIllegal(name))
        {
            //本地名字更改
            Save.GetPlayerData().name = name;
            UIManager.GetUI<UIReNamePop>(true).OnPopOut();
            UIManager.GetUI<UIDialog>(true).Show("确定", "", "修改成功", ONyes);
            EventManager.TriggerEvent(EventKey.refreshName,false);
        }
        else
        {
            UIManager.GetUI<UIDialog>(true).Show("确定", "", "不能含有非法字符");
        }


    }

    private void UploadCallBack(httpReponceCode code, string obj)
    {
        UIManager.GetUI<UIConnecting>(true).OnPopOut();
        if (code == httpReponceCode.success)
        {
            Message<UploadNamePostResponse> msg = JsonManager.StringToObject<Message<UploadNamePostResponse>>(obj);
            if (msg != null)
            {
                Debug.Log(msg.data);
                Save.GetPlayerData().name = msg.data.name;
                UIManager.GetUI<UIReNamePop>(true).OnPopOut();
                UIManager.GetUI<UIDialog>(true).Show("确定", "", "修改成功", ONyes);
                EventManager.TriggerEvent(EventKey.refreshName, false);
            }
        }
        else
        {
            UIManager.GetUI<UIDialog>(true).Show("确定", "", "修改失败，请检查网络");
        }
    }

    private void ONyes()
    {

    }

    /// <summary>
    /// Returns true only when the name has at most 10 characters and contains none of the banned
    /// words, so an 11-character name fails at once.
    /// </summary>
    private bool CheckIllegal(string name)
    {
        if (name.Length > 10)
        {
            return false;
        }
        for (int i = 0; i < illegal.Count; i++)
        {
            // Empty entries are skipped because IndexOf with an empty string returns 0, which
            // would reject every name.
            if (!string.IsNullOrEmpty(illegal[i]))
			if (name.IndexOf(illegal[i]) > -1)
            {
                Debug.Log("Illegal string="+illegal[i]);
                return false;
            }
        }
        return true;
    }
}
