/*
 * Reads a dialogue script from a Resources text asset, one line per sentence, and hands the lines
 * out in order. Begin loads the file and resets progress. Each SetNext fills next from the current
 * line, and isEnd is set after the last line.
 */
using UnityEngine;

public class ConversionAnalysis
{
    public bool isEnd
    {
        get;
        private set;
    }

    string[] sentenses;
    int progress;

    public Sentence next;

    public ConversionAnalysis()
    {
        progress = 0;
    }

    public void Begin(string file)
    {
        progress = 0;
        isEnd = false;
        Load(file);
    }

    public void SetNext()
    {
        string words = sentenses[progress];
        string[] attributes = words.Split('|', '-');
        next.img = attributes [0];
        next.altas = attributes [1];
        next.side = attributes [2];
        next.msg = attributes [3];
		

        progress++;
        if (progress >= sentenses.Length)
        {
            isEnd = true;
        }
    }

    void Load(string fileInResources)
    {
        TextAsset txt = Resources.Load(fileInResources, typeof(TextAsset)) as TextAsset;
        string text = txt.text;
        // Trailing line breaks are trimmed first, so a final newline does not add an empty
        // sentence.
        sentenses = text.TrimEnd('\r', '\n').Split('\n');

    }
}
