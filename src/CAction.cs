/*
 * Base for one buff effect: SetValue stores its table value and Excute applies it.
 */
using UnityEngine;

public  abstract class CAction
{
    int m_iId;

    public abstract void SetValue(object value);
    public abstract void Excute();

    public  CAction(int id)
    {
        m_iId = id;
    }

    public int Id{
        get{
            return m_iId;
        }
    }
}
