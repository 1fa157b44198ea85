/*
 * Looks up localized text in the Lang CSV table by numeric id and returns its CH column. Both a
 * missing row and a string id that doesn't parse as an int give an empty string.
 */
using UnityEngine;

public static class MulLan
{
    public static Language now;

    public static string GetText(int id)
    {
        Lang lang = CsvTable<Lang>.GetRow(id);

        if (lang == null)
        {
            return string.Empty;
        }

        return lang.CH;
    }

    public static string GetText(string idStr)
    {
        int id;
        bool canConvert = int.TryParse(idStr, out id);

        if (canConvert)
        {
            return GetText(id);
        }

        return string.Empty;
    }
}
