using UnityEngine;

namespace AmplifyMotion
{
	public enum Quality
	{
		/// <summary>
		/// Mobile is 0 and is the default.
		/// </summary>
		Mobile = 0,     // Mobile
		Standard = 1,   // Standard
		SoftEdge_SM3 = 2,      // SoftEdge for SM3
	}
}
