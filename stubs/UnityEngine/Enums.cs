// Stand-in for Unity's enums and constant classes (UnityEngine), written for this game: the values the game names.
namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27, Space = 32, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52,
		A = 97, B = 98, D = 100, G = 103, K = 107, R = 114, S = 115, W = 119,
		Home = 278, F1 = 282, F2 = 283, F3 = 284, F4 = 285, F7 = 288, F10 = 291, F13 = 294, F14 = 295
	}

	public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public enum Space { World = 0, Self = 1 }

	public enum PrimitiveType { Sphere = 0, Cube = 3 }

	public enum FogMode { Linear = 1, ExponentialSquared = 3 }

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3 }

	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14
	}

	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

	public enum FullScreenMovieControlMode { Hidden = 3 }

	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
	}
}
