/*
 * Awake registers the static instance. Load passes each path in preloads, in order, to
 * UIManager.Instance.LoadUI with false, and a null array does nothing.
 */
using UnityEngine;

internal class UIPreload : MonoBehaviour
{
    public static UIPreload instance;

    public string[] preloads;

    private void Awake()
    {
        UIPreload.instance = this;
    }

    public void Load()
    {
        if (this.preloads != null)
        {
            for (int i = 0; i < this.preloads.Length; i++)
            {
                this.LoadUIAt(this.preloads[i]);
            }
        }
    }

    public void LoadUIAt(string path)
    {
        UIManager.Instance.LoadUI(path, false);
    }
}
