/// <summary>
/// Base for usable items, holding the id, raw value string, can-use-at-once flag and type. SetValue
/// sets iValue to the parsed integer, or to 0 when int.TryParse fails. Apply by default only calls
/// ReduseProp, which passes the id to the pack data's UseProp. Subclasses call SetValue and extend
/// Apply.
/// </summary>
public abstract class ItemBase
{
    private int m_iId;
    private string m_strValue;
    private int m_iValue;
    private bool m_CanUseAtOnce;
    private int m_iType;

    public ItemBase(int id, string value, bool canUseAtOnce, int type)
    {
        m_iId = id;
        m_strValue = value;
        m_CanUseAtOnce = canUseAtOnce;
        m_iType = type;
    }

    public int Id
    {
        get { return m_iId; }
    }

    public int iValue
    {
        get { return m_iValue; }
    }

    public string strValue
    {
        get { return m_strValue; }
    }

    public bool CanUseAtOnce
    {
        get { return m_CanUseAtOnce; }
    }

    public int Type
    {
        get { return m_iType; }
    }

    public virtual void SetValue()
    {
        int.TryParse(m_strValue, out m_iValue);
    }

    public virtual void ReduseProp()
    {
        Save.GetPackData().UseProp(m_iId);
    }

    public virtual void Apply()
    {
        ReduseProp();
    }
}
