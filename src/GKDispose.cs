/*
 * Static helpers for level type display text and for parsing configuration strings. Two
 * dictionaries map GKType values to localized strings. GetGKTypeName and GetProgressTitle read
 * them. GetNpcBD turns a ';'/',' delimited string into NpcBD records, and GetValueOf returns the
 * first field of a delimited string.
 */
using System.Collections.Generic;

public class GKDispose
{
    /// <summary>
    /// Each text is fetched once through MulLan.GetText during static initialization, when the
    /// class is first used. It is not fetched again afterwards.
    /// </summary>
    public static Dictionary<GKType, string> gkTypeNameDict = new Dictionary<GKType, string>()
    {
        {GKType.gather, MulLan.GetText(108) },
        {GKType.chase, MulLan.GetText(109)},
        {GKType.overtake, MulLan.GetText(110)},
        {GKType.time, MulLan.GetText(111)},
        {GKType.drifting, MulLan.GetText(112)},
        {GKType.elude, MulLan.GetText(113) },
        {GKType.destroy, MulLan.GetText(114) },
        {GKType.combo, MulLan.GetText(115) },
        {GKType.strike, MulLan.GetText(116) },
        {GKType.Qualifying, MulLan.GetText(117) },

        {GKType.DestoryMS, MulLan.GetText(2004) },
        {GKType.LessHP, MulLan.GetText(2005) },
        {GKType.BeHitNum, MulLan.GetText(2006) },
        {GKType.SPTime, MulLan.GetText(2007) },
        {GKType.Race, MulLan.GetText(3012) },
        {GKType.Endless, MulLan.GetText(3013) },
        {GKType.WeedOut, MulLan.GetText(3016)},
        {GKType.DestoryBoss, MulLan.GetText(3014)},
        {GKType.story, MulLan.GetText(3017)},
        {GKType.CgShow, MulLan.GetText(3018) },
    };

    /// <summary>
    /// DestoryMS, LessHP, BeHitNum and SPTime share text 2002. story and CgShow have a type name
    /// above but no progress title here.
    /// </summary>
    public static Dictionary<GKType, string> progressTitleDict = new Dictionary<GKType, string>()
    {
        {GKType.gather, MulLan.GetText(118) },
        {GKType.chase, MulLan.GetText(119)},
        {GKType.overtake, MulLan.GetText(120)},
        {GKType.time, MulLan.GetText(121)},
        {GKType.drifting, MulLan.GetText(122)},
        {GKType.elude, MulLan.GetText(123) },
        {GKType.destroy, MulLan.GetText(124) },
        {GKType.combo, MulLan.GetText(125) },
        {GKType.strike, MulLan.GetText(126) },
        {GKType.Qualifying, MulLan.GetText(127) },

        {GKType.DestoryMS, MulLan.GetText(2002) },
        {GKType.LessHP, MulLan.GetText(2002) },
        {GKType.BeHitNum, MulLan.GetText(2002) },
        {GKType.SPTime, MulLan.GetText(2002) },
        {GKType.Endless, MulLan.GetText(2008) },
        {GKType.Race, MulLan.GetText(2009) },
        {GKType.WeedOut, MulLan.GetText(2010) },
        {GKType.DestoryBoss, MulLan.GetText(3015) },
    };

    public static string GetGKTypeName(GKType pGKType)
    {
        string typeName = string.Empty;
        // TryGetValue sets typeName to null when the type has no entry, so an unmapped type
        // returns null, not the empty string set above.
        gkTypeNameDict.TryGetValue(pGKType, out typeName);
        return typeName;
    }

    public static string GetProgressTitle(GKType pGKType)
    {
        string title = string.Empty;
        // As above, a type missing from progressTitleDict yields null; story is one such type.
        progressTitleDict.TryGetValue(pGKType, out title);
        return title;
    }

    /// <summary>
    /// Each ';' piece is "job,npcId,count" and becomes one NpcBD in input order. A null or empty
    /// string returns an empty list.
    /// </summary>
    public static List<NpcBD> GetNpcBD(string pValue)
    {
        List<NpcBD> bdList = new List<NpcBD>();
        if (string.IsNullOrEmpty(pValue))
        {
            return bdList;
        }
        string[] pValueSplit = pValue.Split(';');
        int job;
        int npcId;
        int npcCount;

        foreach (string str in pValueSplit)
        {
            string[] kv = str.Split(',');
            
            // Pieces with fewer than three comma fields are skipped, including an empty trailing
            // piece. A fourth field is ignored, so "2,10,3,7" yields job 2, npc 10, count 3.
            if (kv.Length < 3)
            {
                continue;
            }
            job = CsvDispose.StringToInt(kv[0]);
            npcId = CsvDispose.StringToInt(kv[1]);
            npcCount = CsvDispose.StringToInt(kv[2]);
            NpcBD doneData = new NpcBD(job, npcId, npcCount);
            bdList.Add(doneData);
        }
        return bdList;
    }

    public static string GetValueOf(string pText, char pSplit = '|')
    {
        // Split always yields at least one element, so the result is the text before the first
        // separator. For example, "12|34" gives "12", and text without a separator comes back
        // whole.
        string[] values = pText.Split(pSplit);
        if (values == null || values.Length <= 0)
        {
            return pText;
        }
        return values[0];
    }
}
