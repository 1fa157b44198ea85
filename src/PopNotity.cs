/*
 * Shows a notification whose format text is the EventKey column of the Statistics table row with
 * the given id. The row is read on the first call for an id and the format is cached, so later
 * calls with that id reuse it.
 */
using System.Collections.Generic;

/// <summary>
/// 弹窗提示，比如使用道具时，要提示使用成功
/// </summary>
public class PopNotity
{
    Dictionary<int, string> formats;

    private PopNotity()
    {
        formats = new Dictionary<int, string>(5);
    }

    static PopNotity m_instance = new PopNotity();

    public static PopNotity instance
    {
        get { return m_instance; }
    }

    public void Pop(int id, params string[] values)
    {
        if (!formats.ContainsKey(id))
        {
            string fmt = CsvTable<Statistics>.GetRow(id).EventKey;
            formats.Add(id, fmt);
            // The string array is passed as the format argument list, so values[0] fills {0},
            // values[1] fills {1}, and so on.
            UINotify.Show(string.Format(fmt, values));
        }
        else
        {
            var fmt = formats[id];
            UINotify.Show(string.Format(fmt, values));
        }

    }
}
