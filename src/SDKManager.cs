using UnityEngine;

/// <summary>
/// Sign-in through the phone's SDK (AndroidSDK's Java side). Nothing here answers a sign-in, so
/// the player stays not signed in; LoginResult is where the SDK's answer would come.
/// </summary>
public class SDKManager
{
    public static void Login()
    {
        AndroidSDK.Login();
    }

    /// <summary>
    /// At start, signs in again if the SDK kept a sign-in from before.
    /// </summary>
    public static void TryReLogin()
    {
        AndroidSDK.TryReLogin();
    }

    /// <summary>
    /// The SDK's answer to Login (sent to the AndroidObject as LoginResoult). It is only logged: no
    /// answer is taken as a sign-in.
    /// </summary>
    public static void LoginResult(string pMsg)
    {
        Debug.Log("SDKManager LoginResult: " + pMsg);
    }
}
