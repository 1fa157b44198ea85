/*
 * Parses and caches each girl's voice lines. GetData splits the TechGirl Say field on ';' into
 * entries, then splits each entry on ',' into type, count, chance and text, caching the result by
 * id. UseGirl makes one girl's data current and loads her head into the popup. The remaining
 * counts in timesTemp are reset from times when this component is disabled. AnimParas and
 * VoiceAnimParas hold tween settings set in the inspector.
 */
using System;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;
using System.Globalization;

public class GirlVoiceData
{
    public GirlVoiceType type;
    public int times;
    /// <summary>
    /// Starts equal to times and is reset to it by Restore.
    /// </summary>
    public int timesTemp; //剩余的次数
    public float percentage;
    public string msg;

    public void Restore() 
    {
        timesTemp = times;
    } 
}

public class GirlVoice
{
    public GirlVoiceData[] datas;
    public int girlID;

    public GirlVoice(int count)
    {
        datas = new GirlVoiceData[count];
    }

    public void Restore() 
    {
        foreach (var item in datas)
        {
            item.Restore();
        } 
    }
}

public class GirlVoiceControl : MonoBehaviour
{
    public static GirlVoiceControl instance;
    GKType type;
    private Dictionary<int, GirlVoice> dic = new Dictionary<int, GirlVoice>();
    /// <summary>
    /// voice is static, so the current girl is shared by all instances, while the dic cache belongs
    /// to each instance.
    /// </summary>
    private static GirlVoice voice;
    public GirlVoicePop pop;
    private bool isNeedReload;//是否需要重置

    void Awake()
    {
        instance = this;
    }
    private GirlVoiceData dataTemp;
    private bool isEnable;

    void OnEnable()
    {
    }
    public void UseGirl(int id) 
    {
        if (id <= 0)
        {
            return;
        }
        // The head texture reloads only when the girl changes; ids of 0 or less are ignored.
        if (voice == null || voice.girlID != id)
        {
            voice = GetData(id);
            pop.LoadGirl(voice.girlID);
        }
    }
    public void Speak(GirlVoiceType voiceType) 
    {
    }
    public GirlVoice GetData(int id) 
    {
        if (!dic.ContainsKey(id))
        {
            TechGirl item = CsvTable<TechGirl>.GetRow(id);
            string talk = item.Say;
            string[] keys = talk.Split(';');
            GirlVoice voice = new GirlVoice(keys.Length);
            voice.girlID = id;
            for (int i = 0; i < keys.Length; i++)
            {
                string key = keys[i];
                // Example: "2,3,0.5,hi" gives type 2, 3 uses, a chance of 0.5 and the text "hi".
                // Text cannot hold ',' or ';'; extra fields are ignored, and fewer than four throw
                // IndexOutOfRangeException.
                string[] strs = key.Split(',');//content[0]:语音类型   content[1]:可触发语音的次数
                GirlVoiceData data = new GirlVoiceData();
                // A malformed number throws FormatException, and nothing is cached for that id.
                data.type = (GirlVoiceType)int.Parse(strs[0]);
                data.timesTemp = data.times = int.Parse(strs[1]);
                // The invariant culture makes "0.5" parse the same on systems that use a comma as
                // the decimal separator.
                data.percentage = float.Parse(strs[2], CultureInfo.InvariantCulture);
                data.msg = strs[3];
                voice.datas[i] = data;
            }
            dic.Add(id, voice);    
        }
        return dic[id];
    }

    /// <summary>
    /// Logs an error for an entry that does not split into exactly four fields; the Conditional
    /// attribute removes calls outside the editor.
    /// </summary>
    [System.Diagnostics.Conditional("UNITY_EDITOR")]

    private void AlertDataWrong(string[] strs, int id, string talk)
    {
        if (strs.Length != 4)
        {
            string error = string.Format("女郎id={0}的触发条件:{1} 数据错误", id, talk);
            Debug.LogError(error);
        }
    }

    void OnDisable()
    {
        // Only the current girl's counts are reset; other cached girls keep theirs.
        if (voice != null)
        {
            voice.Restore();
        }
    }
}

[Serializable]
public class AnimParas
{
    public EaseType ease;
    /// <summary>
    /// Default length in seconds; GirlVoicePop uses it for the horn pulse.
    /// </summary>
    public float duration = 0.3f;
}

[Serializable]
public class VoiceAnimParas : AnimParas
{
    public VoicePopState state;
}
