/*
 * Save data for owned things. Own pairs an id with a level, and UnlockSave records unlocked ids as
 * string keys. UnlockAndSave keeps owned entries keyed by the id string, with selected defaulting
 * to -1, and looks them up through FindOwn.
 */
using System.Collections.Generic;

public class Own
{
    public int id;
    public int lv;
    public Own()
    {
    }

    public Own(int id, int lv)
    {
        this.id = id;
        this.lv = lv;

    }
}

public class OwnGirl : Own
{
    public OwnGirl()
    {
    }

    public OwnGirl(int id, int lv)
        : base(id, lv)
    {
    }

    public void Update(ref int lv)
    {
        this.lv = lv;
    }
}

public class UnlockSave
{
    public Dictionary<string, bool> statuses;

    public UnlockSave()
    {
        statuses = new Dictionary<string, bool>();
    }

    public void Now(int id)
    {
        string key = id.ToString();
        if (statuses.ContainsKey(key))
        {
            statuses[key] = true;
        }
        else
        {
            statuses.Add(key, true);
        }
    }

    /// <summary>
    /// Only the presence of the key is tested; the stored flag is never read.
    /// </summary>
    public bool Check(int id)
    {
        return statuses.ContainsKey(id.ToString());
    }
}

public class UnlockAndSave<T> : SaveBase where T : Own
{
    public Dictionary<string, T> owns;

    public int selected = -1;

    /// <summary>
    /// owns is created here, so lookups need Init to have run.
    /// </summary>
    public override void Init()
    {
        base.Init();
        owns = new Dictionary<string, T>();
    }

    /// <summary>
    /// Looks up by id.ToString(); unknown ids give null, which IsOwn reports as not owned.
    /// </summary>
    public virtual T FindOwn(int id)
    {
        if (owns.ContainsKey(id.ToString()))
            return owns[id.ToString()];

        return null;
    }

    public virtual bool IsOwn(int id)
    {
        T item = FindOwn(id);
        return (item != null);
    }

    public virtual void Own(int id)
    {
    }
}
