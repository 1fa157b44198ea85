/*
 * A callback taking a float progress and an object array of arguments.
 */
using UnityEngine;

public delegate void LoadBatchCallBack(float pProgress, object[] pArgs);
