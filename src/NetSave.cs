/*
 * Gathers a player's car, parts, girl and profile values into one record; the constructor creates
 * empty car and girl entries so a new instance has both set.
 */
using System.Xml.Serialization;

public class NetSave
{
    public Own car;
    public PJChildProperty[] pjs;
    public Own girl;
    public string racerName;
    public int carID;
    public int ms;
    public int acc;
    public int topScore;
    public int ZhanLi;
    public int headID;
    public string videoUrl;//视频
    public NetSave()
    {
        this.car = new Own();
        this.girl = new Own();
    }
}
