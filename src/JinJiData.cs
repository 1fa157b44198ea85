/*
 * Plain record of a car id, the integer fields ms and acc, and a racer name.
 */
using UnityEngine;
using UnityEngine.UI;
public class JinJiData
{
    public int carID;//车ID
    public int ms;
    public int acc;
    public string racerName;//赛车手名称
}
