/*
 * Holds the three camera presets that CamerFollow.Init adds to its list as indices 0, 1 and 2, in
 * declaration order. ChangeCamer reads each key by name, so every preset must define all six keys.
 */
using System.Collections.Generic;
using UnityEngine;

public class CamerDispose
{
    public static Dictionary<string, float> CameraOneData = new Dictionary<string, float>()
    {
        {"Distance",6.5f},
        {"Height",2.5f},
        {"CenterHeight",1.8f},
        {"IsFix",1},//跟随车壳=1，还是模型 = 0
        {"Far",300},
        {"Fov",50}
    };

    public static Dictionary<string, float> CameraTwoData = new Dictionary<string, float>()
    {
        {"Distance",6.8f},
        {"Height",4.4f},
        {"CenterHeight",2.2f},
        {"IsFix",0},//跟随车壳=1，还是模型 = 0
        {"Far",300},
        {"Fov",50}
    };

    /// <summary>
    /// Index 2: ChangeCamer uses this preset in place of index 0 while the current GK object
    /// reports InWar.
    /// </summary>
    public static Dictionary<string, float> CameraOneData_War = new Dictionary<string, float>()
    {
        {"Distance",5.7f},
        {"Height",5.0f},
        {"CenterHeight",2.2f},
        {"IsFix",0},//跟随车壳=1，还是模型 = 0
        {"Far",300},
        {"Fov",60}
    };
}
