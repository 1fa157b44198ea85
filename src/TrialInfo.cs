//与销售系统相关的信息
public class TrialInfo
{
    public int id;
    public int storyID;

    /// <summary>
    /// Starts cleared with -1 in both ids, so isEnable stays false until Set stores positive ids.
    /// </summary>
    public TrialInfo()
    {
        Clear();
    }

    public bool isEnable
    {
        get
        {
            return id > 0 && storyID > 0;
        }
    }

    public void Set(int carID, int storyID)
    {
        id = carID;
        this.storyID = storyID;
    }

    public void Clear()
    {
        id = -1;
        storyID = -1;
    }
}
