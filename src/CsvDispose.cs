/*
 * Converts CSV cell strings into typed values. It has scalar parsers for int, float, bool,
 * Vector2, Vector3 and Color. FormatValue and StringToValue choose a parser from a reflected
 * System.Type, and further helpers split delimited strings into int arrays, dictionaries and lists
 * of dictionaries. CsvReader calls FormatValue for every property of every row, so the chosen
 * parser decides both the value and whether a bad cell raises an IOException. Many parsers fall
 * back to zero or an empty collection; Color and unlisted types throw instead.
 */
using System.IO;
using System.Collections.Generic;

using UnityEngine;
using System.Globalization;

public class CsvDispose
{
	/// <summary>
	/// 字符串转成成Vector2
	/// </summary>
	public static Vector2 StringToVector2(string pStrValue, char pSplit = ',')
	{
		// Needs exactly two components: "1,2" gives (1,2), while "1" or "1,2,3" gives (0,0), and
		// an unparseable part becomes 0, so "1,x" gives (1,0).
		float[] Values = StringToFloats(pStrValue, pSplit);
		if (Values.Length != 2)
		{
			return new Vector2(0.0f, 0.0f);
		}
		return new Vector2(Values[0], Values[1]);
	}

	/// <summary>
	/// 字符串转成Vector3
	/// </summary>
	public static Vector3 StringToVector3(string pStrValue, char pSplit = ',')
	{
		float[] Values = StringToFloats(pStrValue, pSplit);
		if (Values.Length != 3)
		{
			return Vector3.zero;
		}
		return new Vector3(Values[0], Values[1], Values[2]);
	}

	/// <summary>
	/// 字符串转成Color
	/// </summary>
	public static Color StringToColor(string pStrValue, char pSplit = ',')
	{
		// "0" is a shorthand for white. Every other value must have exactly three components, so
		// an empty cell throws here and ends CsvReader's row loop.
		if (pStrValue == "0")
		{
			return Color.white;
		}
		float[] Values = StringToFloats(pStrValue, pSplit);
		if (Values.Length != 3)
		{
			throw (new IOException("Color转换类型出错:" + pStrValue));
		}
		// The three-argument Color constructor leaves alpha at 1 and uses the values as given, so
		// "1,0.5,0" gives (1,0.5,0,1).
		return new Color(Values[0], Values[1], Values[2]);
	}

	/// <summary>
	/// 字符串转成Int
	/// </summary>
	public static int StringToInt(string pStrValue, int pDefualt = 0)
	{
		int intValue = pDefualt;
		int.TryParse(pStrValue, out intValue);
		return intValue;
	}

	/// <summary>
	/// 字符串转成Float
	/// </summary>
	public static float StringToFloat(string pStrValue, float pDefualt = 0f)
	{
		float FloatValue = pDefualt;
		// The invariant culture keeps "1.5" as one and a half whatever the device locale.
		// AllowThousands also accepts "1,000.5" when no splitter has cut it first.
		float.TryParse(pStrValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out FloatValue);
		return FloatValue;
	}

	/// <summary>
	/// 字符串转成Bool
	/// </summary>
	public static bool StringToBool(string pStrValue)
	{
		string strUpper = pStrValue.ToUpper();
		// Any text starting with T in either case, such as "true" or "t", is true. Otherwise only
		// a value that parses to 1 is true, so "0", "" and "false" are false.
		if (strUpper.StartsWith("T"))
		{
			return true;
		}
		int I = StringToInt(pStrValue, 0);
		return I == 1;
	}

	/// <summary>
	///  字符串转成数组
	/// </summary>
	public static float[] StringToFloats(string pStrValue, char pSplit = ',')
	{
		// Null or empty input gives an empty array, which the Vector and Color parsers then reject
		// by its length.
		if (string.IsNullOrEmpty(pStrValue))
		{
			return new float[0];
		}
		string[] Strings = pStrValue.Split(pSplit);
		float[] Floats = new float[Strings.Length];
		
		for (int I = 0; I < Floats.Length; I ++)
		{
			// A part that fails to parse stays 0, so "1,,x" gives [1,0,0].
			float.TryParse(Strings[I], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out Floats[I]);
		}
		return Floats;
	}

	/// <summary>
	/// 格式化数据, 把字符串转成阿拉伯数字, 如
	/// 参数: 1,2;3,4;5,6
	/// </summary>
	/// <param name="pValue">数值字符串 </param>
	/// <param name="pType">值类型, 现有的类型: int, bool, float, Vector2, Vector3, Color, ary</param>
	/// <returns>抛出异常: 没定义类型</returns>
	public static object FormatValue(string pValue, System.Type pType)
	{
		// With a null type or null value, the input is returned unchanged.
		if (pType == null || pValue == null)
		{
			return pValue;
		}
		if (!pType.IsArray)
		{
			return StringToValue(pValue, pType);
		}

		// Array cells are split on ';' and each element goes through StringToValue. A Vector2[]
		// cell "1,2;3,4" gives [(1,2),(3,4)], int[] "1;2;x" gives [1,2,0], and an empty cell gives
		// a zero-length array rather than null.
		System.Type ElementType = pType.GetElementType(); // 元素类型
		string[] Datas;
		if (string.IsNullOrEmpty(pValue))
		{
			Datas = new string[0];
		}
		else
		{
			Datas = pValue.Split(';');
		}
		System.Array Arrays = System.Array.CreateInstance(ElementType, Datas.Length);
		for (int I = 0; I < Datas.Length; I ++)
		{
			Arrays.SetValue(StringToValue(Datas[I], ElementType), I);
		}
		return Arrays;
	}

	/// <summary>
	/// 把字符串转成给定的类型
	/// </summary>
	/// <returns> 物体的实例 </returns>
	public static object StringToValue(string pValue, System.Type pType)
	{
		if (pType == typeof(string))
		{
			return pValue;
		}
		else if (pType == typeof(int))
		{
			return StringToInt(pValue);
		}
		else if (pType == typeof(float))
		{
			return StringToFloat(pValue);
		}
		else if (pType == typeof(bool))
		{
			return StringToBool(pValue);
		}
		else if (pType == typeof(Vector2))
		{
			return StringToVector2(pValue);
		}
        else if (pType == typeof(Vector3))
        {
            return StringToVector3(pValue);
        }
		else if (pType == typeof(Color))
		{
			return StringToColor(pValue);
		}
		// Any type not listed above, including an array element type, throws IOException, which
		// CsvReader's row loop catches.
		throw (new IOException("没定义类型:" + pType.ToString() +", value = " + pValue.ToLower()));
	}

	/// <summary>
	/// 获取所有的CSV的文件
	/// </summary>
	public static List<string> GetCsvFilePaths()
	{
		List<string> FilePaths = new List<string>();
		foreach (string Name in CsvList.AllCsvList)
		{
			// Paths use the same "Config/<name>.csv" form as CsvReader.LoadCsvFile, so "Skill"
			// gives "Config/Skill.csv".
			FilePaths.Add("Config/" + Name + ".csv");
		}
		return FilePaths;
	}

	/// <summary>
	/// 把如:2:3; 转成两个int数组，第一组是2的数组，第二组是3的数组
	/// </summary>
	public static void StrToIntInt(string pValue, out int[] pInt1, out int[] pInt2, char p1 = ';', char p2 = ':')
	{
		string[] Strs = pValue.Split(p1);
		pInt1 = new int[Strs.Length];
		pInt2 = new int[Strs.Length];

		for (int I = 0; I < Strs.Length; I ++)
		{
			string[] TempStrs = Strs[I].Split(p2);
			// An entry without p2 keeps 0 in both arrays, which keeps the two arrays the same
			// length and index-aligned: "2:3;" gives [2,0] and [3,0].
			if (TempStrs.Length < 2)
			{
				continue;
			}
			pInt1[I] = StringToInt(TempStrs[0], 0);
			pInt2[I] = StringToInt(TempStrs[1], 0);
		}
	}

	/// <summary>
	/// 把如:2:3; 转成int, int字典，2是key,3是value
	/// </summary>
	public static Dictionary<int, int> StrToDictIntInt(string pValue, char pRow = ';', char pParam = ':')
	{
		Dictionary<int, int> Dict = new Dictionary<int, int>();
		int[] Int1, Int2;
		StrToIntInt(pValue, out Int1, out Int2, pRow, pParam);
		for (int I = 0; I < Int1.Length; I++)
		{
			if (!Dict.ContainsKey(Int1[I]))
			{
				Dict.Add(Int1[I], Int2[I]);
			}
			else
			{
				// A repeated key adds its value, so "1:2;1:3" gives {1:5}. Entries skipped by
				// StrToIntInt appear as key 0 with value 0.
				Dict[Int1[I]] += Int2[I];
			}
		}
		return Dict;
	}

	public static int[] StringToInts(string pValue, char pSplie = ';')
	{
		if (string.IsNullOrEmpty(pValue))
		{
			return new int[0];
		}
		string[] Strs = pValue.Split(pSplie);
		int[] Ints = new int[Strs.Length];

		for (int I = 0; I < Strs.Length; I++)
		{
			Ints[I] = CsvDispose.StringToInt(Strs[I], 0);
		}
		return Ints;
	}

	/// <summary>
	/// Splits on p3 into groups that each become one dictionary. Within a group, p2 separates pairs
	/// and p1 splits a key from its value, so "5;1,10:2,20" gives [{5:100},{1:10,2:20}].
	/// </summary>
	public static List<Dictionary<int, int>> StrToListDict(string value, char p1 = ',', char p2 = ':', char p3 = ';')
	{
		List<Dictionary<int, int>> lstDict = new List<Dictionary<int, int>>();
		Dictionary<int, int> dictIntInt = null;

		string[] lstStr1 = value.Split(p3);
		for (int i = 0; i < lstStr1.Length; i++)
		{
			if (string.IsNullOrEmpty(lstStr1[i]))
			{
				continue;
			}
			dictIntInt = new Dictionary<int, int>();
			string[] lstStr2 = lstStr1[i].Split(p2);
			if (lstStr2.Length == 1)
			{
				string[] lstStr3 = lstStr2[0].Split(p1);
				if (lstStr3.Length == 1)
				{
					// A lone key with no value defaults to 100.
					dictIntInt.Add(StringToInt(lstStr3[0]), 100);
				}
				else
				{
					dictIntInt.Add(StringToInt(lstStr3[0]), StringToInt(lstStr3[1]));
				}
			}
			else
			{
				for (int j = 0; j < lstStr2.Length; j++)
				{
					if (string.IsNullOrEmpty(lstStr2[j]))
					{
						continue;
					}
					string[] lstStr3 = lstStr2[j].Split(p1);
					// In a multi-pair group, any pair without exactly one p1 is skipped. A key
					// repeated within one group throws from Dictionary.Add.
					if (lstStr3.Length != 2)
					{
						continue;
					}
					dictIntInt.Add(StringToInt(lstStr3[0]), StringToInt(lstStr3[1]));
				}
			}
			lstDict.Add(dictIntInt);
		}
		return lstDict;
	}

	public static Dictionary<int, int> StrToDict(string value, char p1 = ':', char p2 = ';')
	{
		Dictionary<int, int> retValue = new Dictionary<int, int>();
		string[] values = value.Split(p2);
		// With no ';' and no p1 the whole text is a key with value 100, e.g. "7" gives {7:100}.
		if (values.Length == 1 && values[0].IndexOf(p1) < 0)
		{
			retValue.Add(StringToInt(values[0]), 100);
		}
		else
		{
			for (int i = 0; i < values.Length; i++)
			{
				if (string.IsNullOrEmpty(values[i]))
				{
					continue;
				}
				string[] retStrings = values[i].Split(p1);
				// Each non-empty segment must contain p1, otherwise indexing retStrings[1] throws.
				// "1:5;2:6" gives {1:5,2:6}, and a repeated key throws from Add.
				retValue.Add(StringToInt(retStrings[0]), StringToInt(retStrings[1]));
			}
		}
		return retValue;
	}
}
