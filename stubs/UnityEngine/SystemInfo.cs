// Stand-in for Unity's SystemInfo (UnityEngine), written for this game: this machine's id; no graphics device.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class SystemInfo
	{
		// Stable for this machine and user: a SHA-1 of their names, in hex.
		public static string deviceUniqueIdentifier
		{
			get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant(); }
		}

		public static string graphicsDeviceVersion { get { return "NULL 1.0 [1.0]"; } }
	}
}
