/*
 * Keeps a fixed number of floats, two by default, behind a bounds-checked indexer: an out-of-range
 * read gives 0 and an out-of-range write is dropped.
 */
using System.Diagnostics;
using System.Text;
using UnityEngine;
public class EnhanceField 
{
	private float[] values;

	public EnhanceField(int count = 2)
	{
		values = new float[count];
	}

	public float this[int index]
	{
		get
		{
			if(IsModify(index))
			{
				return values[index];
			}
			else
			{
				return 0;
			}
		}
		set
		{
			if(IsModify(index))
			{
				values[index] = value;
			}
		}
	}

	bool IsModify(int index)
	{
		return index >= 0 && index < values.Length;
	}
	
	/// <summary>
	/// True if the lengths differ or any element differs; next is dereferenced directly, so it
	/// cannot be null.
	/// </summary>
	public bool UnEqual(EnhanceField next)
	{
		bool result = false;

		if (values.Length != next.values.Length)
			return true;

		for (int i = 0; i < values.Length; i++)
		{
			if (values[i] != next.values[i])
			{
				result = true;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// With Conditional, calls to Print are compiled only in editor builds.
	/// </summary>
	[Conditional("UNITY_EDITOR")]
	public  void  Print()
	{
		StringBuilder stb = new StringBuilder();
		stb.Append("升级属性: ");
		foreach(var v in values)
		{
			stb.Append(v);
			stb.Append(" ");
		}
		UnityEngine.Debug.Log(stb.ToString());
	}
}
