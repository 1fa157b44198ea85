/*
 * Integer group ids that tag loaded assets so they can be unloaded together.
 */
using UnityEngine;

public class AssetGroup  {
	public const int Forever = -1;
	public const int AutoFree = -2;
	public const int Audio = 1;
	public const int SceneElement = 2;
	public const int Monster = 3;
}
