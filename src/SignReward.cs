/*
 * A CsvRow row giving a prop id and count, an image id, a float scale and an IsVipEnable flag.
 */
using UnityEngine;

public class SignReward : CsvRow {
    public int PropID { get; private set; }
    public int Count { get; private set; }
    public int ImgID { get; private set; }
    public float Scale { get; private set; }
    public bool IsVipEnable { get; private set; }
}
