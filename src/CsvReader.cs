/*
 * Loads a CSV table into a dictionary of typed rows keyed by ID. The text comes either through
 * AssetManager (LoadCsvFile, LoadNotEncrypt) or from a file-system path (LoadEncrypt).
 * ReadFileStream then requires three header rows (field names, types and notes) and maps each
 * public property of T to a header column by name. It builds one T per data row by reflection,
 * converting each cell with CsvDispose.FormatValue. ReadLine splits a line on commas that fall
 * outside double quotes and strips Excel-style quoting.
 */
using System;
using System.IO;

using System.Text;

using System.Reflection;
using System.Collections.Generic;
using System.Security.Cryptography;

public class CsvReader
{
    /// <summary>
	/// 加载csv文件, 在 Config 目录下
    /// </summary>
    /// <param name="pCsvFileName"> 表名 </param>
    /// <param name="pRow"> 读到的行 </param>
	public static bool LoadCsvFile<T>(string pCsvFileName, out Dictionary<int, T> pRow) where T : CsvRow
	{
        // For example, "Skill" becomes "Config/Skill.csv", and that path is resolved through
        // AssetManager rather than the file system.
        string csvPath = "Config/" + pCsvFileName + CsvConst.CsvSuffix;
		return LoadNotEncrypt<T>(csvPath, out pRow);
    }

    public static bool LoadNotEncrypt<T>(string pCsvPath, out Dictionary<int, T> pRow) where T : CsvRow
    {
		pRow = new Dictionary<int, T>();
		string Text = AssetManager.GetFinishLoadAsset(pCsvPath).GetText();
		bool Result = ReadFileStream<T>(Text, out pRow, pCsvPath);
		return Result;
    }

	public static bool LoadEncrypt<T>(string pCsvPath, out Dictionary<int, T> pRow) where T : CsvRow
	{
		pRow = new Dictionary<int, T>();
		// 读取文件
		FileStream Stream = new FileStream(pCsvPath, FileMode.Open, FileAccess.Read);
		if (Stream == null)
		{
			return false;
		}
		bool Result = ReadFileStream<T>(new StreamReader(Stream).ReadToEnd(), out pRow, pCsvPath);
		Stream.Close();
		return Result;
	}

	/// <summary>
	/// 从流中读取数据
	/// </summary>
	private static bool ReadFileStream<T>(StreamReader pStreamReader, out Dictionary<int, T> pRow, string pFilePath) where T : CsvRow
	{
		string[] Strings = null;
		// 读取表头, 第一行没读到, 并且流已关闭
		if (!ReadLine(ref pStreamReader, ref Strings))
		{
			throw (new IOException("表格第一行字段名称为空:" + pFilePath));
		}
		// Overwriting the first header cell forces column 0 to bind to the ID property, whatever
		// its header text says.
		Strings[0] = "ID";

		string[] Types = null;
		// 读取第二行, 
		if (!ReadLine(ref pStreamReader, ref Types))
		{
			throw (new IOException("表格第二行字段类型为空:" + pFilePath));
		}

		string[] Notes = null;
		// 读取第三行, 
		if (!ReadLine(ref pStreamReader, ref Notes))
		{
			throw (new IOException("表格第三行字段注释为空:" + pFilePath));
		}

		string ColumnValue = string.Empty;			// 一个列的值
		string[] Items = null;						// 一行数据

		// 得到类定义的属性
		Type ClassType = typeof(T);
		// GetProperties also returns the inherited ID. Columns is built from this same array, so
		// PropIndex walks both arrays in step.
		PropertyInfo[] Infos = ClassType.GetProperties();
		// 根据Class定义的顺序，找到对应的csv的,列的序数
		List<int> columns = GetColumnList(Infos, Strings);

		pRow = new Dictionary<int, T>();
		try
		{
			while (ReadLine(ref pStreamReader, ref Items))
			{
				int PropIndex = 0;
				int Column = 0;
				T retObject = Activator.CreateInstance<T>();
		
				foreach (PropertyInfo info in Infos)
				{
					Column = columns[PropIndex ++];
					// A cell missing from the end of a short row is read as empty and gets that
					// type's empty result, such as 0 for int or a zero-length array.
					ColumnValue = Items.Length <= Column ? string.Empty : Items[Column];
					// 把字符串转成对应类的值
					object obj = CsvDispose.FormatValue(ColumnValue, info.PropertyType);
					info.SetValue(retObject, obj, null);
				}

				// Here a duplicate ID makes Dictionary.Add throw ArgumentException, which the
				// IOException handler below does not catch.
				pRow.Add(retObject.ID, retObject);
			}
		}
		catch (System.IO.IOException e)
		{
			UnityEngine.Debug.LogError("读表出错:" + pFilePath + ", Ex:" + e);		
		}
		return true;
	}

	/// <summary>
	/// 从文本中读取数据
	/// </summary>
	private static bool ReadFileStream<T>(string pText, out Dictionary<int, T> pRow, string pFilePath) where T : CsvRow
	{
		// Removing \r lets Windows line endings split cleanly on \n.
		pText = pText.Replace("\r", string.Empty);
		string[] lines = pText.Split('\n');
		// Split always returns at least one element, so this only checks that three lines exist.
		// Blank header lines are caught by the ReadLine checks that follow.
		if (lines.Length < 3)
		{
			throw (new IOException("表头行数少于3:" + pFilePath));
		}

		int currRow = 0;
		string[] Strings = null;
		// 读取表头
		if (!ReadLine(lines, ref currRow, ref Strings))
		{
			throw (new IOException("表格第一行字段名称为空:" + pFilePath));
		}
		Strings[0] = "ID";

		string[] Types = null;
		// 读取第二行, 
		if (!ReadLine(lines, ref currRow, ref Types))
		{
			throw (new IOException("表格第二行字段类型为空:" + pFilePath));
		}

		string[] Notes = null;
		// 读取第三行, 
		if (!ReadLine(lines, ref currRow, ref Notes))
		{
			throw (new IOException("表格第三行字段注释为空:" + pFilePath));
		}

		string ColumnValue = string.Empty;			// 一个列的值
		string[] Items = null;						// 一行数据

		// 得到类定义的属性
		Type ClassType = typeof(T);
		PropertyInfo[] Infos = ClassType.GetProperties();
		// 根据Class定义的顺序，找到对应的csv的,列的序数
		List<int> columns = GetColumnList(Infos, Strings);

		pRow = new Dictionary<int, T>();
		try
		{
			// ReadLine returns false on a blank line, so the first empty line ends the table,
			// including the one left after a trailing newline.
			while (ReadLine(lines, ref currRow, ref Items))
			{
				int PropIndex = 0;
				int Column = 0;
				T retObject = Activator.CreateInstance<T>();

				foreach (PropertyInfo info in Infos)
				{
					Column = columns[PropIndex ++];
					ColumnValue = Items.Length <= Column ? string.Empty : Items[Column];
					// 把字符串转成对应类的值
					object obj = CsvDispose.FormatValue(ColumnValue, info.PropertyType);
					info.SetValue(retObject, obj, null);
				}

				// A repeated ID keeps the first row and logs an error.
				if (pRow.ContainsKey(retObject.ID))
				{
					ToolLog.LogError(LogUser.All, "ID重复:", retObject.ID.ToString(), ", FilePath:", pFilePath);
				}
				else
				{
					pRow.Add(retObject.ID, retObject);
				}
			}
		}
		catch (System.IO.IOException e)
		{
			// An IOException from a bad cell ends the loop. Rows read before it stay in pRow, and
			// the method still returns true.
			UnityEngine.Debug.LogError("读表出错:" + pFilePath + ", Ex:" + e);		
		}
		return true;
	}

	/// <summary>
	/// 读取csv中的一行数据
	/// </summary>
	public static bool ReadLine(string[] pStrings, ref int pIndex, ref string[] pStrList)
	{
		if (pIndex >= pStrings.Length)
		{
			return false;
		}
		string pstime = pStrings[pIndex];
		pIndex ++;
		if (string.IsNullOrEmpty(pstime))
		{
			return false;
		}
		List<string> StrList = new List<string>();
		string Temp = string.Empty;
		bool isOK = true;
		for (int I = 0; I < pstime.Length; I++)
		{
			// Each quote toggles isOK, so commas inside quotes are kept. The quote characters stay
			// in Temp until NotShuangYinHao removes them, so 1,"a,b",2 gives [1, a,b, 2].
			if (pstime[I] == '\"')
			{
				isOK = !isOK;
			}
			if (pstime[I] == ',' && isOK)
			{
				StrList.Add(NotShuangYinHao(Temp));
				Temp = string.Empty;
				isOK = true;
			}
			else
			{
				Temp = Temp + pstime[I];
			}
		}
		StrList.Add(NotShuangYinHao(Temp));
		pStrList = StrList.ToArray();
		return true;
	}

	/// <summary>
	/// 从流中读取一行数据, 并按逗号拆分
	/// </summary>
	/// <param name="pStreamReader">流</param>
	/// <param name="pStrList"> 返回读取到的数据数组</param>
	public static bool ReadLine(ref StreamReader pStreamReader, ref string[] pStrList)
	{
		string Line = pStreamReader.ReadLine();
		// 流为空
		if (Line == null)
		{
			return false;
		}
		// 从GB2312编码转换成UTF8
		Line = ToUTF8(Line);
		List<string> StrList = new List<string>();
		string Temp = string.Empty;
		bool isOK = true;
		for (int I = 0; I < Line.Length; I++)
		{
			if (Line[I] == '\"')
			{
				isOK = !isOK;
			}
			if (Line[I] == ',' && isOK)
			{
				StrList.Add(NotShuangYinHao(Temp));
				Temp = string.Empty;
				isOK = true;
			}
			else
			{
				Temp = Temp + Line[I];
			}
		}
		StrList.Add(NotShuangYinHao(Temp));
		pStrList = StrList.ToArray();
		return true;
	}

	/// <summary>
	/// 消除双引号
	/// </summary>
	private static string NotShuangYinHao(string pText)
	{
		if (string.IsNullOrEmpty(pText))
		{
			return pText;
		}
		// 消除前后的 ", Excel 在包含英文逗号时的规则
		if (pText[0] == '"' && pText[pText.Length - 1] == '"')
		{
			// A cell "x""y" first loses its outer quotes and then has its doubled quote collapsed,
			// giving x"y.
			pText = pText.Substring(1, pText.Length - 2);
		}
		// 消除中间的 "", Excel 在有双引号时的规则
		pText = pText.Replace("\"\"", "\"");
		return pText;
	}

	/// <summary>
	/// 把GB2312编码转换成UTF8编码
	/// </summary>
	/// <param name="pText"> 待转换编码的字符串</param>
	public static string ToUTF8(string pText)
	{
        // Encodes with the platform's Encoding.Default, converts those bytes to UTF-8, and decodes
        // the result as UTF-8.
        byte[] bytes = Encoding.Default.GetBytes(pText);
        byte[] utf = Encoding.Convert(Encoding.Default, Encoding.UTF8, bytes, 0, bytes.Length);
        return Encoding.UTF8.GetString(utf);
	}

	/// <summary>
	/// 把GB2312编码转换成UTF8编码
	/// </summary>
	/// <param name="pChangeBytes">待转换字节数组</param>
	public static string ToUTF8(byte[] pChangeBytes)
	{
		byte[] bytes = Encoding.Convert(Encoding.Default, Encoding.UTF8, pChangeBytes, 0, pChangeBytes.Length);
		return Encoding.UTF8.GetString(bytes);
	}

    /// <summary>
    /// 得到列数
    /// </summary>
	/// <param name="pInfos">类定义中的属性信息</param>
	/// <param name="pNames">表头的字段</param>
	private static List<int> GetColumnList(PropertyInfo[] pInfos, string[] pNames)
    {
		List<int> retColumn = new List<int>();
		foreach (PropertyInfo info in pInfos)
		{
			for (int i = 0; i < pNames.Length; i++)
			{
				// Matching is case-sensitive and the first match wins, so a duplicated column name
				// binds to its leftmost column. Only matched properties add an index, so the list
				// lines up with pInfos only when every property name appears in the header. For
				// example, properties [Des, ID] with header [ID, Des] give [1, 0].
				if (info.Name.Equals(pNames[i]))
				{
					retColumn.Add(i);
                    break;
				}
			}
		}
		return retColumn;
    }
}
