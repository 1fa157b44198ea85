/*
 * Saved user settings, with every switch on by default. isFirstPlay returns true only on its first
 * read and clears firstPlay, so every later read returns false.
 */
using System.Xml.Serialization;

public class Settings : SaveBase
{
    public bool firstPlay = true;
    public bool isVoiceOn = true;
    /// <summary>
    /// 当前操作模式索引
    /// </summary>
    public int operateMode = 1;
    public bool isVibOn = true;
    public bool isNotifyOn = true;

    public bool isFirstPlay
    {
        get
        {
            if (firstPlay)
            {
                firstPlay = false;
                return true;
            }
            return firstPlay;
        }
    }

}
