/*
 * Thin static wrappers over Json.NET for serializing and deserializing objects.
 */
using Newtonsoft.Json;
using UnityEngine;

public class JsonManager
{
    private static JsonManager m_Instance;
    public JsonManager()
    {
    }

    public static JsonManager GetInstance()
    {
        if (m_Instance == null)
        {
            m_Instance = new JsonManager();
        }
        return m_Instance;
    }

    public static string ObjectToString(object pObject)
    {
        return JsonConvert.SerializeObject(pObject);
    }

    public static T StringToObject<T>(string pJsonStr)
    {
        // A null input is replaced with an empty string before it is passed to Json.NET.
        if (pJsonStr == null)
        {
            pJsonStr = string.Empty;
        }
        return JsonConvert.DeserializeObject<T>(pJsonStr);
    }

    public static T StringToObject<T>(string pJsonStr, object pNewObject)
    {
        // A null or empty input returns pNewObject cast to T without deserializing. The same
        // fallback is used when deserialization throws.
        if (pJsonStr == null || pJsonStr.Equals(string.Empty))
        {
            return (T)pNewObject;
        }
        T curObject = default(T);
        try
        {
			curObject = JsonConvert.DeserializeObject<T>(pJsonStr);
        }
        catch (System.Exception _exception)
        {
            // Logs pNewObject and the exception, then falls back to pNewObject.
            UnityEngine.Debug.Log("error jsion name = " + pNewObject.ToString());
            UnityEngine.Debug.Log("Deserialize obj erro, clear new object.ex = " + _exception);
            curObject = (T)pNewObject;
        }
        return curObject;
    }

    public static T[] StringToObjects<T>(string str)
    {
        // Has no null check, unlike the StringToObject overloads.
        T[] re = JsonConvert.DeserializeObject<T[]>(str);
        return re;
    }
}
