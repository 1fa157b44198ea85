/*
 * Tracks which HTTP requests are in flight, with one static flag per request kind and direction,
 * so a second request of the same kind can be refused while the first is pending.
 * CheckIsGetRequesting and CheckIsPostRequesting work as test-and-set: they return true if the
 * flag is already set, and otherwise set it and return false so the caller goes ahead. SetDefault
 * clears the flag again, with state 1 meaning the post flag and any other value the get flag. Each
 * check that returned false must be paired with a SetDefault once the request finishes, or later
 * checks of that kind keep returning true.
 */
using UnityEngine;

public static class HttpConnnetState {

    /// <summary>
    /// Flags start false, meaning nothing is pending; being static, they are shared by every caller
    /// in the process.
    /// </summary>
    public static bool regPost = false;
    public static bool loginPost = false;
    public static bool scoreGet = false;
    public static bool scorePost = false;
    public static bool rewardGet = false;
    public static bool rewardPost = false;
    public static bool rankGet = false;
    public static bool mailGet = false;
    public static bool mailPost = false;
    public static bool send_mailPost = false;

    /// <summary>
    /// Example: the first call with score sets scoreGet and returns false, and a second call before
    /// SetDefault(score, 0) logs and returns true. Login, register, send_mail and any type without
    /// a case have no get flag, always return false and change nothing.
    /// </summary>
    public static bool CheckIsGetRequesting(HttpRequestType type)
    {
        bool res = false;
        switch (type)
        {
            case HttpRequestType.score:
                if (scoreGet)
                {
                    Debug.Log("scoreGet is requesting");
                    res = true;
                }
                else
                {
                    scoreGet = true;
                }
                break;
            // No get flag exists for login, so this branch never blocks.
            case HttpRequestType.login:
                break;
            case HttpRequestType.mail:

                if (mailGet)
                {
                    Debug.Log("mailGet is requesting");
                    res = true;
                }
                else
                {
                    mailGet = true;
                }
                break;
            case HttpRequestType.rank_friend:
                if (rankGet)
                {
                    Debug.Log("rankGet is requesting");
                    res = true;
                }
                else
                {
                    rankGet = true;
                }
                break;
            case HttpRequestType.register:
                break;
            case HttpRequestType.reward:
                if (rewardGet)
                {
                    Debug.Log("rewardGet is requesting");
                    res = true;
                }
                else
                {
                    rewardGet = true;
                }
                break;
            case HttpRequestType.send_mail:

                break;
            default:
                break;
        }
        return res;
    }

    /// <summary>
    /// Mirrors the get check for posts; rank_friend and types without a case have no post flag and
    /// always return false.
    /// </summary>
    public static bool CheckIsPostRequesting(HttpRequestType type)
    {
        bool res = false;
        switch (type)
        {
            case HttpRequestType.score:
                if (scorePost)
                {
                    Debug.Log("scorePost is requesting");
                    res = true;
                }
                else
                {
                    scorePost = true;
                }
                break;
            case HttpRequestType.login:
                if (loginPost)
                {
                    Debug.Log("loginPost is requesting");
                    res = true;
                }
                else
                {
                    loginPost = true;
                }
                break;
            case HttpRequestType.mail:
                if (mailPost)
                {
                    Debug.Log("mailPost is requesting");
                    res = true;
                }
                else
                {
                    mailPost = true;
                }
                break;
            // Friend rank only has a get flag, so no post guard is kept here.
            case HttpRequestType.rank_friend:

                break;
            case HttpRequestType.register:
                if (regPost)
                {
                    Debug.Log("regPost is requesting");
                    res = true;
                }
                else
                {
                    regPost = true;
                }
                break;
            case HttpRequestType.reward:
                if (rewardPost)
                {
                    Debug.Log("rewardPost is requesting");
                    res = true;
                }
                else
                {
                    rewardPost = true;
                }
                break;
            case HttpRequestType.send_mail:
                if (send_mailPost)
                {
                    Debug.Log("send_mailPost is requesting");
                    res = true;
                }
                else
                {
                    send_mailPost = true;
                }
                break;
            default:
                break;
        }
        return res;
    }

    /// <summary>
    /// Any state other than 1 is taken as get, so 0 and 2 both clear the get flag. Kinds with a
    /// flag in only one direction log instead of clearing when given the other state, and types
    /// without a case are ignored.
    /// </summary>
    public static void SetDefault(HttpRequestType type, byte state)
    {    
        switch (type)
        {
            case HttpRequestType.score:
                if (state == 1)
                {
                    scorePost = false;
                }
                else
                {
                    scoreGet = false;
                }
                break;
            case HttpRequestType.login:
                if (state == 1)
                {
                    loginPost = false;
                }
                else
                {
                    Debug.Log("login dont have get method");
                }
                break;
            case HttpRequestType.mail:
                if (state == 1)
                {
                    mailPost = false;
                }
                else
                {
                    mailGet = false;
                }
                break;
            case HttpRequestType.rank_friend:
                if (state == 1)
                {
                    Debug.Log("rankGet dont have post method");
                }
                else
                {
                    rankGet = false;
                }
                break;
            case HttpRequestType.register:
                if (state == 1)
                {
                    regPost = false;
                }
                else
                {
                    // Register only tracks a post flag, so a get reset just logs.
                    Debug.Log("regPost dont have post method");
                }
                break;
            case HttpRequestType.reward:
                if (state == 1)
                {
                    rewardPost = false;
                }
                else
                {
                    rewardGet = false;
                }
                break;
            case HttpRequestType.send_mail:
                if (state == 1)
                {
                    send_mailPost = false;
                }
                else
                {
                    Debug.Log("send_mailPost dont have post method");
                }
                break;
            default:
                break;
        }
    }
}
