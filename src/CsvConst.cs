/*
 * Holds the suffixes and folder paths for config tables: CSV sources and '.data' files under
 * Unity's streaming assets, and generated row classes under the data folder.
 */
using UnityEngine;

// CSV常数
public class CsvConst
{
	public const string CsvSuffix = ".csv";
	public const string CsvEncrypt = ".data";

	// CSV表路径
	public static readonly string CsvBasePath = Application.streamingAssetsPath + "/Config/";
	// 加密后的路径
	public static readonly string CsvEncryptPath = Application.streamingAssetsPath + "/CsvEncrypt/";
    // csv class 代码的路径
	public static readonly string CsvCodePath = Application.dataPath + "/Scripts/Csv/Config/";

}
