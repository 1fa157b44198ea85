/*
 * One tier of an achievement or daily mission, built by TaskMgr from a CSV task row. It holds the
 * condition text with its target filled in, plus the reward prop's amount, name, money type and
 * icon. SetInfo does all the table lookups once, and the properties only read the stored results.
 */
using UnityEngine;
using System;

public class TaskItem
{
	private TaskType m_cType;
	private string m_strCondition;
	private int m_iPropId;
	private int m_iTarget;
	private MoneyType m_cMoneyType;
	private int m_iImageId;
	private int m_iReward;
	private string m_strAltasName;
	private string m_strSpriteName;
	private string m_strRewardName;

	public void SetInfo(string condition, int target ,int propId, int reward , TaskType type)
	{
		if (type == TaskType.LevelWin) 
		{
			//根据后台表修正闯关数值
			int chapter = CsvTable<Level>.GetRow(target).Chapter;
			int seq = CsvTable<Level>.GetRow(target).Seq;
			//修正章节
			if(chapter <= 1 && seq > 2)
			{
				seq -= 2;
			}
			m_strCondition = condition.Replace("{x}", chapter.ToString()+"章第"+seq.ToString());
		} else 
		{
			m_strCondition = condition.Replace("{x}", target.ToString());
		}

		// Target keeps the raw value (for LevelWin, the level ID), and this is the value progress
		// is compared against.
		m_iTarget = target;
		m_iPropId = propId;
		m_iImageId = CsvTable<Prop> .GetRow(m_iPropId).ImgID;
		m_strRewardName = CsvTable<Prop> .GetRow(m_iPropId).Name;
		m_strAltasName = CsvTable<Img>.GetRow(m_iImageId).Altas;
		m_strSpriteName = CsvTable<Img>.GetRow(m_iImageId).Name;

		PropType propType = (PropType)CsvTable<Prop> .GetRow(m_iPropId).Type;
		// Props that are neither coin nor diamond leave the money type at its prior value, which
		// is the enum default on a freshly cloned item.
		if (propType == PropType.Coin) 
		{
			m_cMoneyType = MoneyType.Coin;
		} else if (propType == PropType.Diamond)
		{
			m_cMoneyType = MoneyType.Diamond;
		}
		
		m_iReward = reward;
		m_cType = type;
	}

	//取任务条件
	public string Condition
	{
		get{return m_strCondition;}
	}

	//奖励属性
	public int Target
	{
		get{return m_iTarget;}
	}

	//取钱类型
	public MoneyType moneyType
	{
		get{return m_cMoneyType;}
	}

	//取任务奖励
	public int Reward
	{
		get{return m_iReward;}
	}

	//类型
	public TaskType Type
	{
		get{ return m_cType; }
	}

	//图集名
	public string AltasName
	{
		get{ return m_strAltasName;}
	}
	
	//图片名
	public string SpriteName
	{
		get{ return m_strSpriteName;}
	}
	
	//道具图片ID
	public int ImageId
	{
		get{ return m_iImageId;}
	}
	
	//道具名称
	public string RewardName
	{
		get{ return m_strRewardName;}
	}

	public object Clone()
	{
		// A shallow copy is enough here because every field is a value type or an immutable
		// string.
		return this.MemberwiseClone();
	}
}
