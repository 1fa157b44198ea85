using UnityEngine;
using System.Collections.Generic;

//响应的http类型
public enum HttpRequestType
{
    /// <summary>
    /// Lower-case names may match request names; reorder only if nothing stores the values.
    /// </summary>
    register, login, score, reward, rank_world, rank_friend, rank_unlimit, mail, send_mail,
    bind, add_friend, confirm_friend, invite_friend, race, rank_contest, video, users, notice, send_notice
}


/// <summary>
/// Gets the response code with the response body as a string.
/// </summary>
public delegate void HttpResponceDelegate(httpReponceCode code, string obj);

/// <summary>
/// One request for U3dWebClient: what it asks for (requestType), GET or POST (type, the
/// U3dWebClient.get/post bytes), the query parameters of a GET, the JSON body of a POST, and the
/// callback that gets the answer.
/// </summary>
public class HttpRequest
{
    public HttpRequestType requestType;
    public byte type;
    public List<Dictionary<string, string>> paramList;
    public string dataString;
    public HttpResponceDelegate callBack;
}
