/*
 * Language choices; SimpleChinese is 0, so it is the default.
 */
using UnityEngine;

public enum Language
{
    SimpleChinese = 0,
    English = 1,
	Traditional = 2
}
