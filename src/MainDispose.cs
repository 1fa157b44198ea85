using UnityEngine;

/// <summary>
/// Start-up hooks of Main.
/// </summary>
public class MainDispose
{
    /// <summary>
    /// Debug switch: when set, the keyboard test driver (Test) is added to the Main object.
    /// </summary>
    public static bool IsAddTestScript = false;

    /// <summary>
    /// Called by Main.FinisLoadUI once the screens are registered. Adds nothing unless the debug
    /// switch is set, so the test scripts never run in the game.
    /// </summary>
    public static void AddTestScript()
    {
        if (!IsAddTestScript)
        {
            return;
        }
        Main.Instance.gameObject.AddComponent<Test>();
    }
}
