/*
 * Looks up girl level data, building and caching one GirlEnhance per girl id on first request; max
 * level comes straight from the TechGirl table row.
 */
using System.Collections.Generic;

public class TechGirlLoader {
    char[] seps = new char[] { ':', ',', '，' };
    Dictionary<int, GirlEnhance> enhances;

    public TechGirlLoader() {
        enhances = new Dictionary<int, GirlEnhance>();
    }

    void Load(int id) {
        if (!enhances.ContainsKey(id)) {
            TechGirl girl = CsvTable<TechGirl>.GetRow(id);
            enhances.Add(id, new GirlEnhance(girl));
        }
    }

    public int GetMaxLevel(int id) {
        return CsvTable<TechGirl>.GetRow(id).MaxLv;
    }

    public GirlProperty GetEnhance(int id, int lv) {
        Load(id);
        return enhances[id].GetLv(lv);
    }
}
