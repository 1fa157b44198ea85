/*
 * Parses the lottery table row into weighted prize pools and a draw-count rule, and performs
 * weighted draws. LotteryManager builds three LotteryGroup pools and a LotteryTimes rule. For each
 * draw it uses the saved draw count to pick an LTimesGroup, picks one of that group's pool numbers
 * at random, and asks the pool for a prize; LotteryDraw selects it by cumulative weight.
 * GetPresents also builds the list of items shown around the prize in the single-draw animation.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class Bonus
{
	public int id;
	public int count;

    /// <summary>
    /// Equality is by item id and count, so separate entries with the same item and amount compare
    /// equal.
    /// </summary>
    public override bool Equals(object other)
    {
        Bonus bonus = other as Bonus;
        if (bonus == null)
            return false;

        return id == bonus.id && count == bonus.count;
    }
	
	public override int GetHashCode ()
	{
		return base.GetHashCode ();
	}
}

public class PBonus: Bonus
{
	//P=值/（值1+值2+值3+...+值n）
	public float p;
}

public class LotteryGroup
{
	public BetterList<PBonus> bonuses;

	//专用，用于展示
	public BetterList<PBonus> justPresents;

	/// <summary>
	/// Each string is id, count and weight separated by UpgradeFieldBase.Seq. Entries without
	/// exactly three fields are skipped, and a field that fails to parse stays 0.
	/// </summary>
	public LotteryGroup(string[] datas)
	{
		bonuses = new BetterList<PBonus>();
		justPresents = new BetterList<PBonus>();
		//struct
		//1300001|1|1
		//1200002|2|2
		//bonusData|count|p
		for(int i = 0; i < datas.Length; i++)
		{
			string data = datas[i];
			string[] splits = data.Split(UpgradeFieldBase.Seq);
			PBonus Pbonus = new PBonus();
			
			//数据格式不对
			if(splits.Length != 3 )
			{
				continue;
			}
			
			int.TryParse(splits[0], out Pbonus.id);
			int.TryParse(splits[1], out Pbonus.count);
			// Invariant culture keeps the decimal point independent of the device locale.
			float.TryParse(splits[2], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out Pbonus.p);
			
			// Only positive weights enter the draw pool. Every well-formed entry, including weight
			// 0, is still listed in justPresents for display.
			if(Pbonus.p > 0)
			{
				bonuses.Add(Pbonus);
			}

			justPresents.Add(Pbonus);
		}
	}

	//返回随机的结果
	public PBonus[] GetRand(int count = 1)
	{
		// Draws through the shared LotteryDraw instance without repeats; slots stay null if count
		// exceeds the pool size.
		return LotteryDraw.instance.Get(bonuses,count);
	}
}

public class LotteryDraw
{
	/// <summary>
	/// Pairs a prize with the upper bound of its cumulative weight range.
	/// </summary>
	public class Content
	{
		public PBonus bonus;
		public float realP;

		public bool IsThis(float p)
		{
			return p <= realP;
		}
	}
	
	/// <summary>
	/// Single shared instance: contents and max are overwritten by each Get call.
	/// </summary>
	public static readonly LotteryDraw instance = new LotteryDraw();
	float max;
	BetterList<Content> contents;

	private LotteryDraw()
	{
		contents = new BetterList<Content>();
	}
	
	//从池子中抽取，根据唯一性
	public PBonus[] Get(BetterList<PBonus> bonuses, int count = 1 , bool isUniqueDraw = true)
	{
		//抽取结果
		PBonus[] results = new PBonus[count];
		contents.Clear();

		for(int i = 0; i < bonuses.size; i ++)
		{
			Content content = new Content();
			content.bonus = bonuses[i];
            content.realP = bonuses[i].p;
			contents.Add(content);
		}

		ResetP();

		for(int j = 0 ; j < count; j++)
		{
			// Example: weights 1, 2, 3 give bounds 1, 3, 6 and max 6; rand 2.5 is first at or
			// below bound 3, so the second prize wins. Float Random.Range includes both ends, so
			// rand can equal max and then selects the last entry.
			float rand = UnityEngine.Random.Range(0,max);
						
			for(int i = 0; i < contents.size; i ++)
			{
				Content content = contents[i];
				if(content.IsThis(rand))
				{
					results[j] = content.bonus;

					if(isUniqueDraw)
					{
						// In unique mode the winner is removed and the bounds are rebuilt, so it
						// cannot come up again in this call. Once the list is empty, the remaining
						// slots stay null.
						contents.RemoveAt(i);
						ResetP();
					}
					
					break;
				}
			}
		}

		return results;
	}

	/// <summary>
	/// Rebuilds running totals of the weights in list order; with an empty list max keeps its
	/// earlier value.
	/// </summary>
	void ResetP()
	{
		int i;
		//计算区间
		for(i = 0; i < contents.size; i++)
		{
			contents[i].realP = contents[i].bonus.p;
			if(i>0)
			{
				contents[i].realP += contents[i-1].realP;
			}
		}

		i-=1;
		if(i >= 0)
		{
			max = contents[i].realP;
		}
	}
}

public class LTimesGroup
{
	public int times;
	//从1开始的抽奖分组
	public int[] seqs;
    
	/// <summary>
	/// Builds the inclusive range start..end; start 2 and end 4 give seqs 2, 3, 4. If end is below
	/// start, seqs stays null and isValid is false.
	/// </summary>
	public LTimesGroup(int times , int start , int end)
	{
		this.times = times;
		int total = end - start + 1;
		if(total >0)
		{
			seqs = new int[total];
			
			for(int i=0;i<total;i++)
			{
				seqs[i] = start + i;
			}
		}
	}

    public bool isValid
    {
        get{
            return seqs != null;
        }
    }

	public int GetRandGroup()
	{
        // Integer Random.Range excludes the upper bound, so each index is equally likely; seqs
        // must be non-null.
        int rand = Random.Range(0,seqs.Length);
        return seqs[rand];
	}
}

public class LotteryTimes
{
	//第几次大于某个次数，分组
	BetterList<LTimesGroup> groups;
	
	/// <summary>
	/// Each rule string is times*start-end, split on either '*' or '-'; for example 5*2-3 gives
	/// threshold 5 with pools 2 and 3. Malformed rules are logged and skipped, and unparsable
	/// numbers become 0.
	/// </summary>
	public LotteryTimes(string[] datas)
	{
		groups = new BetterList<LTimesGroup>();
		
		char[] chars = new char[]{'*','-'};
		int end = 0;
		int start = 0;
		int times = 1;
		
		for(int i = 0; i < datas.Length; i++)
		{
			string data = datas[i];
			string[] splits = data.Split(chars);
			if(splits.Length !=3)
			{
				Debug.LogError(string.Format("次数分组: {0} 解析错误", data));
				continue;
			}
			int.TryParse(splits[0], out times);
			int.TryParse(splits[1], out start);
			int.TryParse(splits[2], out end);
			
			LTimesGroup group = new LTimesGroup(times, start, end);
			groups.Add(group);
		}
	}
	
	/// <summary>
	/// Clamps times to the range 1 to the last rule's threshold. It then returns an exact match, or
	/// else the last rule in list order whose threshold is below times. Example: thresholds 1, 5,
	/// 10 with times 7 give the rule at 5; times 20 clamps to 10. Returns null if no threshold is
	/// at or below times, and needs at least one rule.
	/// </summary>
	public LTimesGroup GetGroup(int times)
	{
		LTimesGroup result = null;
        int last = groups[groups.size-1].times;

        times = Mathf.Clamp(times,1,last);

		for(int i = 0 ; i < groups.size ; i++)
		{
			if(groups[i].times == times)
			{
				result = groups[i];
				break;
			}

            if(groups[i].times < times)
            {
                result = groups[i];
            }
		}
		
		return result;

	}
}

public class LotteryManager
{
	/// <summary>
	/// Row id of the lottery settings in the Lottery table.
	/// </summary>
	public const int systemID = 10001;

	/// <summary>
	/// Number of items shown in the single-draw animation: the prize plus up to 11 others.
	/// </summary>
	public const int showCount = 12;

	public int times;
	LotteryTimes timesGroups;
	//不同分组
	Dictionary<int,LotteryGroup> groups;

	//临时处理余数
	BetterList<int> lefts;
	public Fee fee10;
	public Fee fee1;

	public LotteryManager()
	{
		Lottery lottery = CsvTable<Lottery>.GetRow(systemID);
		//次数
		timesGroups = new LotteryTimes(lottery.Rule);
		//剩余的数据库
		lefts = new BetterList<int>();
		fee1 = GetFee(lottery.OnceCost);
		fee10 = GetFee(lottery.TenCost);

		groups = new Dictionary<int, LotteryGroup>();

		// Pool numbers 1 to 3 are the values the times rules refer to; any other number yields no
		// prize.
		groups.Add(1,new LotteryGroup(lottery.Group1));
		groups.Add(2,new LotteryGroup(lottery.Group2));
		groups.Add(3,new LotteryGroup(lottery.Group3));
	}

	public LotteryGroup this[int seq]
	{
		get{
			// Dictionary indexer: keys other than 1 to 3 throw KeyNotFoundException.
			return groups[seq];
		}
	}

	//获得展示物品
	public BetterList<PBonus> GetPresents(out PBonus result ,bool isFree = false)
	{
		times = Save.GetLotterySaveData().times;
		BetterList<PBonus> lastPre = new BetterList<PBonus>();
		LTimesGroup group = timesGroups.GetGroup(times);
		int groupSeq = group.GetRandGroup();

		result = null;
		
		// If the picked pool number has no pool, result stays null, the list stays empty and no
		// draw is recorded.
		if(groups.ContainsKey(groupSeq))
		{
			LotteryGroup g = groups[groupSeq];
			result = g.GetRand()[0];

			//保证唯一性
			BetterList<PBonus> others = new BetterList<PBonus>();
			for(int i = 0; i < g.justPresents.size; i++)
			{
				others.Add(g.justPresents[i]);
			}
			// Takes the prize out of the copy so it is not shown twice.
			others.Remove(result);

			AddInPresentsUnique(lastPre, others, showCount - 1);
			
			int rand = UnityEngine.Random.Range(0,lastPre.size);
			// The prize is placed at a random position among the fillers.
			lastPre.Insert(rand,result);
			//加入显示数组中
			Save.GetLotterySaveData().SuccessChouOnce(isFree);
		}

		return lastPre;
	}

	/// <summary>
	/// Samples without replacement: lefts holds unused indices and each pick removes one. The loop
	/// stops after 11 picks or when the indices run out.
	/// </summary>
	void AddInPresentsUnique(BetterList<PBonus> presents, BetterList<PBonus> group ,int count)
	{
		lefts.Clear();
		//保证从group中加入的数据是唯一的
		for(int i = 0; i < group.size; i ++)
		{
			lefts.Add(i);
		}
		
		//给左边的展示物品补足11个左右的物品
		for( int j = 0 ; j < 11 ; j++ )
		{
			if(lefts.size > 0)
			{
				int rand = UnityEngine.Random.Range(0,lefts.size);
				presents.Add(group[lefts[rand]]);
				lefts.RemoveAt(rand);
			}
			else
			{
				//没有后继数据，不能弹出
				break;
			}
		}
	}

	public PBonus GetResultDirect()
	{
		times = Save.GetLotterySaveData().times;
		PBonus result = null;
		LTimesGroup group = timesGroups.GetGroup(times);
		int groupSeq = group.GetRandGroup();
		
		if(groups.ContainsKey(groupSeq))
		{
			LotteryGroup g = groups[groupSeq];
			result = g.GetRand()[0];

		}
		
		//direct只具有获取的属性
		Save.GetLotterySaveData().SuccessChouOnce(false);
		return result;
	}

	/// <summary>
	/// Expects type*count. A missing second part throws IndexOutOfRangeException, and a non-number
	/// becomes 0.
	/// </summary>
	static Fee GetFee(string meta)
	{
		Fee fee = new Fee();
		string[] materials = meta.Split('*');
		int.TryParse(materials[0], out fee.type);
		int.TryParse(materials[1], out fee.count);
		return fee;
	}
}
