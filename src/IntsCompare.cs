/// <summary>
/// Copies each call's values into temps and returns true when any differs from the previous call;
/// the first call compares against zeros.
/// </summary>
public class IntsCompare
{
	public int[] temps;

	public bool IsDiff (params int[] values)
	{
		if (temps == null) {
			temps = new int[values.Length];
		}
		bool isSame = true;
		for (int i = 0; i < temps.Length; i++) {
			if (isSame) {
				isSame &= temps [i] == values [i];
			}
			temps [i] = values [i];
		}
		return !isSame;
	}
}
