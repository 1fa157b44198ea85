/*
 * Adds Config.NitrogenAdd/10 nitrous each time the player, while not drifting, has moved at least
 * Distance since the last award, checking every TaktTime seconds; progress made while drifting is
 * handled by NitrogenDrift.
 */
using UnityEngine;
using System.Collections;


/// <summary>
/// 跑动 行为类
/// </summary>
public class NitrogenRun : NitrogenBehaviour
{
    #region 非公开属性
    private float m_NextPosition; //下个位置
    #endregion


    #region 公开
    public override void Init()  //初始化
    {
        Distance = 1;

        TaktTime = 0.04f;
    }

    public override void Execute() //开始执行
    {
        // With no player, no coroutine starts and no checks run.
        if (PlayerManager.GetPlayer() == null)
        {
            return;
        }

        CurPosition = PlayerManager.GetPlayer().GetPosition(); //当前位置

        base.Execute();
    }

    public override void Stop() //停止执行
    {
        base.Stop();
    }

    public override IEnumerator Upgrade() //升级检测
    {
        if (!PlayerManager.GetPlayer().InDrift()) //跑动
        {

            m_NextPosition = PlayerManager.GetPlayer().GetPosition(); //下个位置
            // Example: with CurPosition 10, a position of 10.6 gives nothing and 11.2 awards and
            // moves CurPosition to 11.2, so the extra 0.2 does not carry over.
            if (m_NextPosition - CurPosition >= Distance)
            {
                CurPosition = m_NextPosition;

                NitrogenMgr.Instance.AddNitrous(Config.NitrogenAdd / 10f);
            }
        }

        yield return new WaitForSeconds(TaktTime);

        // base.Execute keeps CurPosition, which the override would reset.
        base.Execute();
    }
    #endregion
}
