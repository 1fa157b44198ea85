/*
 * Row of the StoryAction table; every property is bound by exact name to a header column and
 * converted by its declared type.
 */
using System.Xml.Serialization;

// Table : StoryAction
public class StoryAction : CsvRow
{
	public StoryAction()
		: base()
	{
	}

	public string Des { get; private set; }
	public int TalkMsg { get; private set; }
	public int TalkType { get; private set; }
	public int Style { get; private set; }
	public int EndType { get; private set; }
	public int RoleName { get; private set; }
	public int[] HeadId { get; private set; }
	public int HeadPoint { get; private set; }
	public int[] HeadDirect { get; private set; }
	public int ClearHead { get; private set; }
	public int Vibrate { get; private set; }
	public int Zoom { get; private set; }
	public int Finger { get; private set; }
	public int ModelId { get; private set; }
	public int ModelScale { get; private set; }
	public int PauseGame { get; private set; }
	public int[] PlayAudio { get; private set; }
	/// <summary>
	/// Float arrays are split on ';', so "0.5;2" gives [0.5, 2], and an unparseable piece becomes
	/// 0.
	/// </summary>
	public float[] Fx { get; private set; }
	/// <summary>
	/// Written as "x,y,z" in one cell that must be quoted in the CSV, because ReadLine splits
	/// unquoted commas into separate columns. Any component count other than three gives
	/// Vector3.zero.
	/// </summary>
	public UnityEngine.Vector3 FxRotation { get; private set; }
	public int[] UITip { get; private set; }
	/// <summary>
	/// Vector2 cells use a quoted "x,y"; a wrong count gives (0,0).
	/// </summary>
	public UnityEngine.Vector2 UIOffset { get; private set; }
	public UnityEngine.Vector2 MsgOffset { get; private set; }
	public float SleepTime { get; private set; }
	public int[] OpenKey { get; private set; }
	public int CarId { get; private set; }
	public string TryoutMsg { get; private set; }
	public string BuyMsg { get; private set; }
	public string ReNameMsg { get; private set; }
	public float[] Gradual { get; private set; }
	public float[] CamerShake { get; private set; }
	public int CameraAni { get; private set; }
	public int CgMove { get; private set; }
	public int CgCamera { get; private set; }
	public string PlayAni { get; private set; }
	public string deleteGC { get; private set; }
	public int GiftPayId { get; private set; }
	public int[] UIAni { get; private set; }
	public float ActionTime { get; private set; }

}
