// Stand-in for Unity's LayerMask (UnityEngine), written for this game: layer names to numbers.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		// Unity's built-in layers; the game's own layers (set in the project's settings, not here)
		// get the free user layers from 8 on, in the order they are first asked for.
		static readonly List<string> s_Layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		public static int NameToLayer(string layerName)
		{
			int i = s_Layers.IndexOf(layerName);
			if (i >= 0 && layerName != "") return i;
			if (string.IsNullOrEmpty(layerName) || s_Layers.Count >= 32) return -1;
			s_Layers.Add(layerName);
			return s_Layers.Count - 1;
		}
	}
}
