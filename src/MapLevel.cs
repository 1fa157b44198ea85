/*
 * A CsvRow row for a map level: GKID, name, message, GkTpye, int arrays of cars, girls and
 * functions to unlock, a music id, Beizhu and a single TrackID.
 */
using UnityEngine;

public class MapLevel : CsvRow {
    public int GKID {get; private set;}
    public string Name {get; private set;}
    public string Msg {get; private set;}
    public int GkTpye {get; private set;}
    public int[] UnlockCars { get; private set; }
    public int[] UnlockGirls { get; private set; }
    public int[] UnlockFuncs { get; private set; }
    public int Music {get; private set;}
    public string Beizhu {get; private set;}
    public int TrackID {get;private set;}
}
