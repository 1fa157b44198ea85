/*
 * Scores the endless race. The UnlimitScore singleton loads per-event point values from
 * Config/Score.xml once, and each scoring method adds count times the matching value to a running
 * total; every change to total, including Clear, raises update with the new sum. ScorePoint writes
 * a value into a label as plain text or as a percentage, and Score also parses extra bonuses,
 * score thresholds that grant a prop and count.
 */
using System;
using UnityEngine;
using System.Xml;

[Serializable]
public class ScorePoint
{
    public UILabel lbValue;
    public void Update(object value, bool isPercent = false)
    {
        lbValue.text = Format(value,isPercent);
    }

    /// <summary>
    /// The {0:p} format multiplies by 100 and adds the current culture's percent sign with two
    /// decimals, so 0.25 shows as 25.00 percent.
    /// </summary>
    static string Format(object temp, bool isPercent)
    {
        string value = string.Empty;
        {
            if (!isPercent)
                value = string.Format("{0}", temp);
            else
                value = string.Format("{0:p}", temp);
        }
        return value;
    }
}

public class UnlimitScore
{
    /// <summary>
    /// Created when the class is first used and shared for the whole run.
    /// </summary>
    public static readonly UnlimitScore instance = new UnlimitScore();
    public event Action<int> update;
    public class Score
    {
        public int smallCoin;
        public int bigCoin;
        public int coinDui;
        public int ot;
        public int npcsJingSu;
        public int npcsBattle;
        public int line;
        public int drift;
        public int gasStation;
        /// <summary>
        /// 金币是额外给的奖励
        /// </summary>
        public BetterList<ScoreBonus> bonuses;

        public Score(XmlNode _node)
        {
            smallCoin = XMLManager.GetInt(_node, "smallCoin");
            bigCoin = XMLManager.GetInt(_node, "bigCoin");
            coinDui = XMLManager.GetInt(_node, "coinDui");
            ot = XMLManager.GetInt(_node, "ot");
            npcsJingSu = XMLManager.GetInt(_node, "npcsJingSu");
            npcsBattle =XMLManager.GetInt( _node, "npcsBattle");
            line = XMLManager.GetInt(_node, "line");
            drift = XMLManager.GetInt(_node, "drift");
            gasStation = XMLManager.GetInt(_node, "gasStation");

            // extraBonus is ";"-separated entries of the form "score*propID*count". Empty
            // entries are skipped.
            string bonus = XMLManager.GetStr(_node, "extraBonus", "");
            string[] ss = bonus.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            bonuses = new BetterList<ScoreBonus>();
            for (int i = 0; i < ss.Length; i++)
            {
                bonuses.Add(new ScoreBonus(ss[i]));
            }
        }

        public class ScoreBonus
        {
            public int score;
            public int propID;
            public int count;
            public ScoreBonus(string data)
            {
                // Each entry needs three parts, and a part that does not parse leaves its field at
                // 0; e.g. "5000*7*100" gives score 5000, propID 7 and count 100.
                string[] ss = data.Split('*');
                int.TryParse(ss[0], out score);
                int.TryParse(ss[1], out propID);
                int.TryParse(ss[2], out count);
            }
        }
    }

    public Score score
    {
        get;
        private set;
    }

    int mTotal;
    int total
    {
        get
        {
            return mTotal;
        }
        set
        {
            mTotal = value;
            if (update != null)
            {
                update(mTotal);
            }
        }
    }

    /// <summary>
    /// Reads the backing field directly, so it raises nothing.
    /// </summary>
    public int raceScore
    {
        get { return mTotal; }
    }

    public int extraCoins
    {
        get;
        set;
    }

    /// <summary>
    /// Runs once and later calls keep the loaded rules. Every scoring method dereferences score, so
    /// this must succeed first; a missing definitions root only logs and leaves score null.
    /// </summary>
    public void LoadScoreRule()
    {
        if (score == null)
        {
            string path = "Config/Score.xml";
            string text = AssetCache.GetInstance().GetText(path);
            XmlDocument doc = XMLManager.Instance.LoadXMLFile(text);
            XmlNode _root = doc.SelectSingleNode("definitions");
            if (_root == null)
            {
                Debug.Log("xml root is null");
                return;
            }

            score = new Score(_root);
        }
    }

    public void PickSmallCoins(int count = 1)
    {
        // E.g. smallCoin 10 and count 3 add 30.
        total += count * score.smallCoin;
    }

    public void PickBigCoins(int count = 1)
    {
        total += count * score.bigCoin;
    }

    public void PickCoinDui(int count = 1)
    {
        total += count * score.coinDui;
    }

	public void GoStraight(int distance = 1)
	{
		total += distance * score.line;
	}

	public void Drift(int distance = 1)
	{
		total += distance * score.drift;
	}

    /// <summary>
    /// Adds one overtake value whatever seq is.
    /// </summary>
    public void Overtake(int seq)
    {
        total += score.ot;
    }

    public void DestroyNPCInRace(int count = 1)
    {
        total += count * score.npcsJingSu;
    }
    public void DestroyNPCInBattle(int count = 1)
    {
        total += count * score.npcsBattle;
        EventManager.TriggerEvent(EventKey.SpecialKill, false, count);
    }

    public void PassGasStation(int count=1)
    {
        total += count * score.gasStation;
    }

    public void Clear()
    {
        // Setting total through the property raises update with 0.
        total = 0;
        extraCoins = 0;
    }
}
