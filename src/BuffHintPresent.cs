/*
 * Shows a row of buff countdown hints. Each BuffCD comes from a pool, is tracked in buffs by id,
 * and sits in one of max fixed BuffRoom slots spaced size units apart. Show creates or refreshes a
 * hint and drops a newly placed one into the last room. Sort then pulls occupied rooms forward
 * into earlier empty ones. Update ticks each occupied room's countdown, clearing the room and
 * re-sorting when it ends; isPause stops all ticking and is reset on disable.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuffHintPresent : MonoBehaviour
{
    public static BuffHintPresent instance;
    public int size = 50;
    public int max = 5;
    public GameObject group;
    public GameObject hintPrefab;

    PersistPool<BuffCD> pool;    
    public BuffHintData[] datas;

    public BuffRoom[] rooms;
    List<BuffCD> buffs;
    
    public bool isPause;

    void Awake()
    {
        instance = this;

        pool = new PersistPool<BuffCD>(hintPrefab, group);
        
        int len = datas.Length;
        Vector3 offset;
        Vector3 origin = group.transform.localPosition;

        rooms = new BuffRoom[max];
        // Room offsets grow along x: with size 50, room 3 sits at x = 150.
        for (int i = 0; i < max; i++)
        {
            offset = i * Vector3.right * size;
            rooms[i] = new BuffRoom(i, offset);
        }

        buffs = new List<BuffCD>(max);
    }

    /// <summary>
    /// True only when a hint with this id exists in buffs and reports itself present; unknown ids
    /// give false.
    /// </summary>
    public bool isCanAvailable(int idBufff)
    {
        BuffCD findBuff = buffs.Find(one => one.id == idBufff);
        bool isPage = findBuff != null;
        if (findBuff == null)
        {
            return false;
        }

        return findBuff.isPresent;
    }

    /// <summary>
    /// 显示BUFF操作提示
    /// </summary>
    /// <param name="buffID">BUFF ID</param>
    public void Show(int buffID,float duration,float past=0)
    {
        BuffHintData data;
        // Ids without an entry in datas are ignored, so no hint is created for them.
        FindData(buffID, out data);
        if (data == null)
        {
            return;
        }

        
        // Existing hints are looked up by id, so a repeat Show updates the same hint instead of
        // adding another.
        BuffCD buff = buffs.Find(one => one.id == buffID);
        bool isNew = buff != null;
        if (buff == null)
        {
            buff = pool.Generate(false);
            if (data != null)
            {
                buff.Show(buffID, data.img);
            }
            buffs.Add(buff);
        }

        // Read before Change so that only a hint not yet shown is placed into the last room, from
        // where Sort moves it toward the first free slot.
        bool isPlaced = buff.isPresent;
        buff.Change(past,duration);

        if (isPlaced == false)
        {
            int last = rooms.Length - 1;
            rooms[last].OccupyBy(buff);
        }

        Sort();
    }

    void FindData(int id, out BuffHintData data)
    {
        data = null;
        for (int i = 0; i < datas.Length; i++)
        {
            if (datas[i].id == id)
            {
                data = datas[i];
                break;
            }
        }
    }

    void Sort()
    {
        for (int i = 0; i < rooms.Length; i++)
        {
            if (rooms[i].isEmpty == false)
            {
                for (int j = 0; j < i; j++)
                {
                    // 找前面的空位，继承后面的位置
                    if (rooms[j].isEmpty)
                    {
                        rooms[j].SwitchRoom(rooms[i]);
                        break;
                    }
                }
            }
        }
    }
    
    void Update()
    {
        if (isPause)
        {
            return;
        }
        
        bool isEnd = false;
        for (int i = 0; i < rooms.Length; i++)
        {
            if (rooms[i].isEmpty == false)
            {
                BuffCD cd = rooms[i].hook;
                cd.CountDown(ref isEnd);
                if (isEnd)
                {
                    rooms[i].Clear();
                    Sort();
                }
            }
        }
    }
    
    void OnDisable()
    {
        isPause = false;
    }
}
