/*
 * CsvRow is the base of every table row and carries the ID key. CsvTable<T> keeps a separate
 * lazily created singleton for each T. The first GetRow or GetTable call loads the CSV named after
 * T's class, later calls reuse that dictionary, and GetRow returns null for an unknown ID.
 */
using System.Collections.Generic;

public abstract class CsvRow
{
	public int ID { get; protected set; }
}

public class CsvTable<T> where T : CsvRow
{
	static CsvTable<T> m_Instance;
	private Dictionary<int, T> m_RowDict;

	CsvTable()
	{
		string fileName = typeof(T).Name;
		CsvReader.LoadCsvFile<T>(fileName, out m_RowDict);
	}

	public static CsvTable<T> GetInstance()
	{
		if (m_Instance == null)
		{
			m_Instance = new CsvTable<T>();
		}
		return m_Instance;
	}

	public static T GetRow(int pRowId)
	{
		return CsvTable<T>.GetInstance()._GetRow(pRowId);
	}

	public static Dictionary<int, T> GetTable()
	{
		return CsvTable<T>.GetInstance()._GetTable();
	}

	private T _GetRow(int pRowId)
	{
		T retValue = null;
		m_RowDict.TryGetValue(pRowId, out retValue);
		return retValue;
	}

	private Dictionary<int, T> _GetTable()
	{
		return m_RowDict;
	}	
}
