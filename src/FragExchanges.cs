/*
 * Maps a car level to the currency refunded per leftover compose fragment, parsed once from
 * Config.FragExchanges.
 */
using System.Collections.Generic;

public class FragExchanges
{
    public static readonly FragExchanges instance = new FragExchanges();
    Dictionary<int, Exchange> search;
    public FragExchanges()
    {
        search = new Dictionary<int, Exchange>();
        string metas = Config.FragExchanges;
        // Entries are separated by ';', and each holds level, currency type and amount split by
        // any Seq separator. Malformed entries are logged and skipped, and a repeated level
        // overwrites the earlier one.
        var divides = metas.Split(';');
        int lv, pt, price;
        foreach (var one in divides)
        {
            var seg = one.Split(UpgradeFieldBase.Seq);
            if (seg.Length != 3)
            {
                UnityEngine.Debug.LogError("碎片兑换信息读取失误!");
            }
            else
            {
                int.TryParse(seg[0], out lv);
                int.TryParse(seg[1], out pt);
                int.TryParse(seg[2], out price);
                Exchange e = new Exchange(lv, pt, price);
                search[e.jieJi] = e;
            }
        }
    }

    /// <summary>
    /// Returns an empty Fee when owned is not positive or the car's level has no entry; otherwise
    /// the amount times owned, e.g. 50 per fragment × 4 = 200.
    /// </summary>
    public Fee ReturnMoney(int carID, int owned = 0)
    {
        Fee f = new Fee();
        if (owned > 0)
        {
            int rank = CsvTable<Car>.GetRow(carID).Level;
            if (search.ContainsKey(rank))
            {
                f = search[rank].fee;
                f.count *= owned;
            }
        }
        return f;
    }

    private class Exchange
    {
        public int jieJi;
        public Fee fee;

        public Exchange()
        {
        }
        public Exchange(int jieJi, int pt, int price)
        {
            this.jieJi = jieJi;
            this.fee = new Fee();
            fee.type = pt;
            fee.count = price;
        }
    }
}
