// CSV全局管理
public class CsvManager : ManagerBase
{
    public static readonly CsvManager Instance = new CsvManager();
    public CsvManager()
    {
    }

	// 载入CSV文件
	public void LoadAllCsvFile()
	{
		// Hands loading to CsvList.CsvToClass; the manager itself keeps no table state.
		CsvList.CsvToClass();
	}
}
