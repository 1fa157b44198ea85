/*
 * Tracks which girls the player owns as OwnGirl entries in the inherited owns dictionary, keyed by
 * the id's decimal string. Own and RemoveOwn ignore ids that have no TechGirl row. Own stores a
 * new entry at level 1 and then raises ownNew, while Record overwrites a stored level and reports
 * it to TaskDispose.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using System;

//已经拥有了的CardSave
public class GirlSave : UnlockAndSave<OwnGirl>
{
    public int ownCount { get { return owns.Count; } }//数量

    /// <summary>
    /// JsonIgnore keeps the subscriber list out of the serialized save data.
    /// </summary>
    [JsonIgnore]
    public Action ownNew;//获得新女郎

    public override void Init()
    {
        base.Init();
    }
    public override void Own(int id)
    {
        if (CsvTable<TechGirl>.GetRow(id) == null)
        {
            return;
        }
        string key = id.ToString();//女郎的Id
        // A duplicate id leaves the existing entry and its level untouched, and it raises no
        // event.
        if (owns.ContainsKey(key))//已经拥有了
        {
            Debug.Log("已经拥有了女郎" + key);
            return;
        }

        //获得女郎
        OwnGirl data = new OwnGirl(id, 1);
        owns.Add(key, data);

        //广播 获得女郎
        if (ownNew != null)
            ownNew();
    }

    public void RemoveOwn(int id) 
    {
        if (CsvTable<TechGirl>.GetRow(id) == null)
        {
            return;
        }
        string key = id.ToString();
        if (owns.ContainsKey(key))
        {
            owns.Remove(key);
        }
        else
        {
            Debug.Log("没有该了女郎" + key);
        } 
    }
    //是否已经拥有了女郎
    public bool isHaveTheGirl(int id) 
    {
        return IsOwn(id);    
    }
    //记录信息
    public void Record(int id, int lv)
    {
        string key = id.ToString();//女郎的Id
        // The dictionary indexer throws KeyNotFoundException for a girl that was never owned, so
        // Own must have run for this id first.
        owns[key].lv = lv;

        //通知任务制作--当前最高等级
        TaskDispose.UpGradeDriverLevel(lv);
    }
}
