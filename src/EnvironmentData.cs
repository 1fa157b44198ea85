/*
 * Reads environment events from Config/Environment.xml into one dictionary keyed by Id and hands
 * them out by string id. Each child node's type attribute picks the subclass (1 Fog, 2 Sky, 3
 * Weather, 4 EnvironmentLight). The base Init reads Id and type, and each subclass then reads its
 * own values from child elements by position. InitData must run before GetEnvironment;
 * SceneManager.Init runs it before loading tracks.
 */
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;
using System.Xml;
using UnityEngine;
using System.Globalization;


public class EnvironmentData
{
    private Dictionary<int, Sky> sky_dic = new Dictionary<int, Sky>();
    private Dictionary<int, Fog> fog_dic = new Dictionary<int, Fog>();
    private Dictionary<int, Weather> weather_dic = new Dictionary<int, Weather>();
    /// <summary>
    /// Every kind of event is stored here, so Ids must be unique across all four kinds:
    /// Dictionary.Add throws ArgumentException on a repeat.
    /// </summary>
    private Dictionary<int, Environment_event> event_dic = new Dictionary<int, Environment_event>();

    public static readonly EnvironmentData Instance = new EnvironmentData();

    public void InitData()
    {
        string xmlPath = "Config/Environment.xml";
        string text = AssetCache.GetInstance().GetText(xmlPath);
        
        XmlDocument xmlDoc = XMLManager.Instance.LoadXMLFile(text);
        XmlNode root = xmlDoc.SelectSingleNode("Evironment");

        if(root == null)
        {
            Debug.Log("xml root is null");
            return;
        }

        XmlNodeList nodeList = root.ChildNodes;

        foreach (XmlNode xmlNode in nodeList) 
        {
            // A missing or unknown type value matches no branch and the node is skipped. The same
            // attribute becomes the type byte in the base Init, so the byte matches the class,
            // which the casts in SceneManager.SetEnvironment rely on.
            string type = XMLManager.GetAttributes(xmlNode, "type", string.Empty);  // 1 fog 2 sky 3 weather 4 light

            if (type == "1")    // 1-fog
            {
                Fog fog = new Fog();
                fog.Init(xmlNode);

                event_dic.Add(fog.Id, fog);
            }
            else if (type == "2")
            {
                Sky sky = new Sky();
                sky.Init(xmlNode);

                event_dic.Add(sky.Id, sky);
            }
            else if (type == "3")
            {
                Weather w = new Weather();
                w.Init(xmlNode);
                event_dic.Add(w.Id, w);
            }
            else if (type == "4")
            {
                EnvironmentLight l = new EnvironmentLight();
                l.Init(xmlNode);
                event_dic.Add(l.Id, l);                
            }
        }
    }

    /// <summary>
    /// Non-numeric text throws FormatException and an unknown id throws KeyNotFoundException, so
    /// every id named in Track.xml must exist here. The shared instance is returned, not a copy.
    /// </summary>
    public Environment_event GetEnvironment(string id)
    {
        int intId = int.Parse(id);
        return event_dic[intId];
    }

}





public class Environment_event{
    public int Id;
    public byte type;

    public Environment_event()
    {
    }

    /// <summary>
    /// Both attributes are required: Parse throws on empty or non-numeric text, and byte.Parse also
    /// throws above 255.
    /// </summary>
    public virtual void Init(XmlNode node)
    {
        string id = XMLManager.GetAttributes(node, "Id", string.Empty);
        string typeStr = XMLManager.GetAttributes(node, "type", string.Empty);

        Id = int.Parse(id);
        type = byte.Parse(typeStr);
    }

    public virtual Environment_event Get_instance()
    {
        return this;
    }
}

public class Sky : Environment_event
{   
    public int skybox_id;
    public byte isNight;
    
    public Sky()
    {
    }

    public override void Init(XmlNode node)
    {
        base.Init(node);
        // Read by position: the first child is the skybox model id, the second the night flag.
        this.skybox_id = int.Parse(node.ChildNodes.Item(0).InnerText);
        this.isNight = byte.Parse(node.ChildNodes.Item(1).InnerText);
    }

    public override Environment_event Get_instance()
    {
        return this;
    }


    public bool IsNightSkybox()
    {
        // Any non-zero flag means night, so 2 counts as well as 1.
        if( 0 == isNight)
        {
            return false;
        }

        return true;
    }

}


public class Weather :Environment_event
{
    public int model;

    public Weather()
    {

    }

    public override void Init(XmlNode node)
    {
        base.Init(node);
        // SceneObject.SetWeather treats model 0 as no weather.
        model = int.Parse(node.ChildNodes.Item(0).InnerText);
    }

    public override Environment_event Get_instance()
    {
        return this;
    }
}

public class Fog :Environment_event
{
    public bool enable;
    public float fogDensity;
    public Color color;

    public Fog()
    {

    }

    public override void Init(XmlNode node)
    {
        base.Init(node);

        // Only exactly 1 enables fog.
        enable = int.Parse(node.ChildNodes.Item(0).InnerText) == 1 ? true : false;
        fogDensity = float.Parse(node.ChildNodes.Item(1).InnerText, CultureInfo.InvariantCulture);

        string xyz = node.ChildNodes.Item(2).InnerText;
        // The third child is "r;g;b" parsed with InvariantCulture, e.g. "0.5;0.6;0.7" gives
        // Color(0.5, 0.6, 0.7) with alpha 1; fewer than three parts throws
        // IndexOutOfRangeException.
        string[] xyzArray = xyz.Split(new char[] { ';' });
        Color newcolor = new Color(
                                                       float.Parse(xyzArray[0], CultureInfo.InvariantCulture),
                                                       float.Parse(xyzArray[1], CultureInfo.InvariantCulture),
                                                       float.Parse(xyzArray[2], CultureInfo.InvariantCulture)
                                                       );
        color = newcolor;
    }

    public override Environment_event Get_instance()
    {
        return this;
    }
}


public class EnvironmentLight : Environment_event
{
    public Color color;

    public EnvironmentLight()
    {

    }

    public override void Init(XmlNode node)
    {
        base.Init(node);

        // Same r;g;b format as Fog's colour, but in the first child;
        // SceneObject.SetEnvironmentLight copies it to the ambient light.
        string xyz = node.ChildNodes.Item(0).InnerText;
        string[] xyzArray = xyz.Split(new char[] { ';' });
        Color newcolor = new Color(
                                                       float.Parse(xyzArray[0], CultureInfo.InvariantCulture),
                                                       float.Parse(xyzArray[1], CultureInfo.InvariantCulture),
                                                       float.Parse(xyzArray[2], CultureInfo.InvariantCulture)
                                                       );
        color = newcolor;        
    }

}
