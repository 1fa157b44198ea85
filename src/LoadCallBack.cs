/*
 * A callback receiving an AssetResOut plus optional params arguments.
 */
using UnityEngine;

public delegate void LoadCallBack(AssetResOut pAssetResout, params object[] pArgs);
