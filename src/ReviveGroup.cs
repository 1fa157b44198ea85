/*
 * A CsvRow row of revive settings: PT, price, added time, buff id, a Fuel string, a float HP, an
 * int Des and BeiZhu.
 */
using UnityEngine;

public class ReviveGroup : CsvRow {
    public int PT { get; private set; }
    public int Price { get; private set; }
    public int AddTime { get; private set; }
    public int BuffId { get; private set; }
    public string Fuel { get; private set; }
    public float HP { get; private set; }
    public int Des { get; private set; }  
    public string BeiZhu { get; private set; }
}
