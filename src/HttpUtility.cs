/*
 * Builds request URLs, Basic authorization headers, MD5 signatures and Unix timestamps for the
 * client's HTTP calls. GetUrl starts from the configured base URL and appends a path chosen by
 * request type, a query string built from a list of parameter dictionaries, and a random "ran"
 * value; notice requests instead get only a gameId parameter for the running platform. The login
 * token held in the static token field is used as the user part of the authorization header.
 * GetSign hashes a user name and a timestamp together with a fixed key.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class HttpUtility {

    public static byte Login_state;

    public static string token=string.Empty;

    private const string ipp = "http://192.168.19.63:5000";
    // GAME_NOTICE_URL points the notice requests at another server (the stand-in on this machine).
    private static readonly string baseUrl = Environment.GetEnvironmentVariable("GAME_NOTICE_URL") ?? "http://notice-server.example/?g=Home&m=Notice/Index&a=index";
    private const string testUrl = "http://203.0.113.63:5000";
    private const string key = "YOUR_SIGN_KEY";


   
    /// <summary>
    /// Registers a Basic credential for the given URI; new Uri throws if the string is not a valid
    /// absolute URI.
    /// </summary>
    public static System.Net.CredentialCache GetCredentialCache(string uri ,string username,string password)
    {
        System.Net.CredentialCache cache = new System.Net.CredentialCache();

        cache.Add(new Uri(uri), "Basic", new System.Net.NetworkCredential(username, password));
        return cache;
    }

    /// <summary>
    /// The username argument is not read; the header is "Basic " plus Base64 of ASCII
    /// "token:password". Example: token "abc" with an empty password gives "abc:", encoded as
    /// "Basic YWJjOg==".
    /// </summary>
    public static string GetAuthorization(string username = null, string password = "")
    {

        string userInfo = string.Format("{0}:{1}", token, password);
        return "Basic " + Convert.ToBase64String(new ASCIIEncoding().GetBytes(userInfo));
    }

    public static string GetUrl(HttpRequestType type, List<Dictionary<string, string>> paramList = null)
    {

        string result = baseUrl;

        string uri = InitUri(type, paramList);

        result += uri;

        return result;

    }


   /// <summary>
   /// The rank kinds share "/rank" and differ only by their type parameter. After the path come the
   /// query from InitParam and then the cache-busting "ran" value. That value is joined with "?"
   /// when there is no parameter list and with "&amp;" when there is, for example
   /// "/rank?page=1&amp;count=50&amp;type=1&amp;ran=4711".
   /// </summary>
   private static string InitUri(HttpRequestType type, List<Dictionary<string, string>> paramList = null)
    {

        string result = string.Empty;
        switch (type)
        {
            case HttpRequestType.login:
                result += "/login";
                break;
            case HttpRequestType.mail:
                result += "/mail";
                break;
            case HttpRequestType.rank_friend:
                result += "/rank";
                break;
            case HttpRequestType.rank_unlimit:
                result += "/rank";
                break;
            case HttpRequestType.rank_world:
                result += "/rank";
                break;
            case HttpRequestType.register:
                result += "/reg";
                break;
            case HttpRequestType.reward:
                result += "/reward";
                break;
            case HttpRequestType.score:
                result += "/score";
                break;
            case HttpRequestType.send_mail:
                result += "/send_mail";
                break;
            case HttpRequestType.bind:
                result += "/bind";
                break;
            case HttpRequestType.add_friend:
                result += "/add_friend";
                break;
            case HttpRequestType.confirm_friend:
                result += "/friend";
                break;
            case HttpRequestType.invite_friend:
                result += "/invite_friend";
                break;
            case HttpRequestType.race:
                result += "/race";
                break;
            case HttpRequestType.rank_contest:
                result += "/rank";
                break;
            case HttpRequestType.video:
                result += "/video";
                break;
            case HttpRequestType.users:
                result += "/users";
                break;
            case HttpRequestType.notice:
                // For notices, the path is replaced by a gameId parameter joined with "&", because
                // the base address already carries a query string; other platforms leave it empty.
                // Notice URLs return before parameters and "ran" are added.
                if (Main.Instance.platformMain == Main.VSoftware.DriftTogether)
                {
                    result = "&gameId=2";
                }
                else if (Main.Instance.platformMain == Main.VSoftware.FlyingCrushing)
                {
                    result = "&gameId=1";
                }

                break;
            default:
                break;
        }
        if (type == HttpRequestType.notice)
        {
            return result;
        }
        string param = InitParam(paramList);
        result += param;
        // Random.Range with int arguments excludes the upper bound, so ran runs from 0 to 99999.
        int ran = UnityEngine.Random.Range(0, 100000);
        if (paramList == null)
        {
            result += "?" + "ran=" + ran;
        }
        else {
            result += "&" +"ran=" + ran;
        }
        return result;
    }

    /// <summary>
    /// A null list yields an empty string, so InitUri starts the query with "?ran=". Each
    /// dictionary's entries are written as key=value, with "&amp;" after every entry of every
    /// dictionary except the last one.
    /// </summary>
    private static string InitParam(List<Dictionary<string, string>> paramList) {
        string result = string.Empty;
        if (paramList == null)
        {
            return string.Empty;
        }
        result += "?";
        for (int i = 0; i < paramList.Count; i++)
        {
            Dictionary<string, string> item = paramList[i];
            if (i== paramList.Count-1)
            {
                foreach (KeyValuePair<string, string> kv in item)
                {
                    result += kv.Key + "=" + kv.Value;
                }
            }
            else
            {
                foreach (KeyValuePair<string, string> kv in item)
                {
                    result += kv.Key + "=" + kv.Value + "&";
                }
            }
        }
        return result;
    }



    /// <summary>
    /// Returns the lowercase hex MD5 of userName+ts+key, 32 characters long. Encoding.Default
    /// depends on the runtime, so non-ASCII names may hash differently on different platforms.
    /// </summary>
    public static string GetSign(string userName,string ts)
    {
        string sign;
        MD5 md5 = MD5.Create();
        string fuck = string.Empty;
        foreach (byte b in md5.ComputeHash(System.Text.Encoding.Default.GetBytes(userName+ts+key)))
        {
            // Convert.ToString(b, 16) drops the leading zero, so byte 10 gives "a"; it is padded
            // to "0a" to keep two digits per byte.
            string temp = Convert.ToString(b, 16);
            if (temp.Length < 2)
            {
                temp = "0" + temp;
            }
            fuck += temp;
        }
        sign = fuck;
        return sign;
    }

    /// <summary>
    /// Returns seconds since the Unix epoch by default, or milliseconds when bflag is false.
    /// Convert.ToInt64 rounds the fraction to the nearest whole value rather than truncating it.
    /// </summary>
    public static string GetTimeStamp(bool bflag = true)
    {
        TimeSpan ts = DateTime.UtcNow - new DateTime(
           1970, 1, 1, 0, 0, 0, 0);
        string ret = string.Empty;

        if (bflag)
        {

            long v = Convert.ToInt64(ts.TotalSeconds);
            ret = v.ToString();
        }
        else
        {
            ret = Convert.ToInt64(ts.TotalMilliseconds).ToString();
        }
        return ret;
    }

    /// <summary>
    /// Neither date is converted between time zones, so the result is seconds since the epoch as
    /// read on dt's own clock, with the fraction kept.
    /// </summary>
    public static double GetTimeStamp(DateTime dt)
    {
        return (dt - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds;
    }
}
