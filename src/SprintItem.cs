/*
 * Item that carries the player to a target position. Apply sets the target to the current position
 * plus the parsed distance, starts a buff and registers CheckPosition on a repeating 0.01-second
 * timer. Once the player reaches the target or is gone, BuffEnd stops the buff and shows any
 * pending die item. OnOver then clears the sprint flag, resumes fuel unless Type is 3, and removes
 * the timer. When Type is 3, Apply sets IsDieSprint instead of pausing fuel.
 */
using UnityEngine;

public class SprintItem : ItemBase
{
    private BuffBase m_cBuff;
    //隐藏油量条,target 终点位置
    private float m_lTarget;
    //buffer
    private int m_iBuffId;
    //离终点距离
    private int m_iDis;

    public SprintItem(int id, string value, bool canUseAtOnce, int type)
        : base(id, value, canUseAtOnce, type)
    {
        this.SetValue();
    }

    public override void Apply()
    {
        base.Apply();
        if( Type == 3)
        {
            ItemManager.Instance.IsDieSprint = true;
        }
        else
        {
            UIManager.GetUI<UIGame>().PauseOil(true);
        }
        // For example, position 500 with m_iDis 300 gives a target of 800.
        m_lTarget = PlayerManager.GetPlayer().Position() + this.m_iDis;
        UseBuff();
        // A count of -1 keeps the callback repeating until OnOver removes it.
        TimeManager.AddTimeBack(CheckPosition, 0f, 0.01f, -1);
    }

    public override void SetValue()
    {
        string[] strValue = this.strValue.Split(';');
        int.TryParse(strValue[0], out m_iDis);
        int.TryParse(strValue[1], out m_iBuffId);
    }

    private void UseBuff()
    {
        // The buff is created with a duration of 100. CheckPosition ends it earlier, through
        // BuffEnd.
        m_cBuff = BuffFactory.CreateBuff(m_iBuffId, 100f);
        m_cBuff.OnBuffStart();
    }

    public void CheckPosition(params object[] args)
    {
        // If no player exists, the sprint ends at once so the timer is not left running.
        if( PlayerManager.GetPlayer() == null)
        {
            BuffEnd();
            OnOver();
            return;
        }
        if (PlayerManager.GetPlayer().Position() >= m_lTarget)
        {
            BuffEnd();
            OnOver();
        }
    }

    public void BuffEnd()
    {
        if (m_cBuff != null)
        {
            m_cBuff.OnBuffEnd();
        }
        // If the player died during the sprint, the next die item is offered when the sprint ends.
        if (ItemManager.Instance.IsDie)
        {
            ItemManager.Instance.ShowDieItem();
        }
    }

    public void OnOver()
    {
        ItemManager.Instance.IsDieSprint = false;
        if (Type != 3)
        {
            UIManager.GetUI<UIGame>().PauseOil(false);
        }
        TimeManager.RemoveTimeBack(CheckPosition);
    }

    public override void ReduseProp()
    {
        base.ReduseProp();
    }
}
