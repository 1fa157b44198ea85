/*
 * Parses XML text into an XmlDocument and reads values from it with fallbacks. GetRootNode parses
 * through the shared Instance and returns the definitions element. The static getters then return
 * child text, numbers or attributes, or the given default when a node is missing.
 */
using UnityEngine;
using System;
using System.Xml;

//功能：加载、解析XML文件
public class XMLManager : ManagerBase
{
    public XMLManager()
    {

    }

    public static readonly XMLManager Instance = new XMLManager();

    public static XmlNode GetRootNode(string pXMLText)
    {
        // Null or empty text returns null before any parsing is done.
        if (string.IsNullOrEmpty(pXMLText))
        {
            return null;
        }


        XmlDocument xmlDoc = XMLManager.Instance.LoadXMLFile(pXMLText);

        // LoadXMLFile returns an empty document on a parse error, so this yields null in that
        // case, just as it does when the root is not named definitions.
        return xmlDoc.SelectSingleNode("definitions");

    }
    //加载XML数据
    public XmlDocument LoadXMLFile(string pXMLText)
    {
        XmlDocument doc = new XmlDocument();
        // With no resolver set, external DTDs and entities are not fetched.
        doc.XmlResolver = null;
        try
        {
            doc.LoadXml(pXMLText);
        }
        catch (Exception e) //捕获异常信息
        {
            // The error is logged with the source text and then swallowed; the caller still gets
            // the document.
            Debug.LogError(e.ToString() + ",XML解析出错:" + pXMLText);
        }

        return doc;
    }

    //读取根据子节点数据

    public static string GetNodeText(XmlNode pNode, string pChildName, string pDefause = "")
    {
        if (pNode == null)
        {
            return pDefause;
        }

        XmlNode childNode = pNode.SelectSingleNode(pChildName);

        if (childNode == null)
        {
            return pDefause;
        }


        return childNode.InnerText;
    }

    /// <param name="pNode">分析节点</param>
    /// <param name="pChildName">自节点名称</param>
    /// <param name="pDefause">如果错误返回值</param>
    public static string GetStr(XmlNode pNode, string pChildName, string pDefause = "")
    {
        if (pNode == null)
        {
            return pDefause;
        }

        XmlNode childNode = pNode.SelectSingleNode(pChildName);

        if (childNode == null)
        {
            return pDefause;
        }


        return childNode.InnerText;
    }

    public static int GetInt(XmlNode pNode, string pChildName, int pDefause = 0)
    {
        // A missing child gives pDefause as text, which is then parsed; for example, GetInt(node,
        // "hp", 5) with no hp child parses "5".
        return CsvDispose.StringToInt(GetStr(pNode, pChildName, pDefause.ToString()), 0);
    }

    public static float GetFloat(XmlNode pNode, string pChildName, float pDefause = 0)
    {
        return CsvDispose.StringToFloat(GetStr(pNode, pChildName, pDefause.ToString()), 0);
    }

    public static string GetAttributes(XmlNode pNode, string pName, string pDefause = "")
    {
        if (pNode == null || pNode.Attributes == null)
        {
            return pDefause;
        }
        // The indexer returns null for an absent attribute, which is handled below.
        XmlAttribute attr = pNode.Attributes[pName];

        if (attr == null)
        {
            return pDefause;
        }


        return attr.Value;

    }
}
