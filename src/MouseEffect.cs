using UnityEngine;

/// <summary>
/// 点击特效 of the lobby's 2D backdrop, switched on and off with the backdrop.
/// </summary>
public class MouseEffect : MonoBehaviour
{
    private static MouseEffect mInstance;

    /// <summary>
    /// The one in the scene, made when there is none.
    /// </summary>
    public static MouseEffect instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<MouseEffect>();
            }
            if (mInstance == null)
            {
                mInstance = new GameObject("MouseEffect").AddComponent<MouseEffect>();
            }
            return mInstance;
        }
    }
}
