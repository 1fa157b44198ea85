/*
 * Stretches a set of laser strip transforms to a given distance by scaling each along local z and
 * tiling its main texture to match. Init stores the strips and distance on the shared Instance and
 * applies them; ReSetUVTexture applies the stored distance again.
 */
using UnityEngine;

public class LaserUVManager
{
    public static LaserUVManager Instance = new LaserUVManager();

    Transform[] uvTexture;
    float distance;
    public BoxCollider boxCollider;

    public Transform[] UVTexture
    {
        get
        {
            return uvTexture;
        }
    }

    float Distance
    {
        get
        {
            return distance;
        }
    }
    
    public void Init(Transform[] uvTexture, float distance)
    {
        // Writes to Instance rather than this, so calls are expected to go through Instance.
        Instance.uvTexture = uvTexture;
        Instance.distance = distance;
        SetUVTexture(distance);
    }

    //设置UV纹理长度
    public void SetUVTexture(float distance)
    {
        // Example: distance 36 gives length 3.6, so each strip gets z scale 3.6 and texture tiling
        // (1, 2); y scale is forced to 1.
        float length = distance / 10;
        // Nothing happens until Init has supplied the strips.
        if (uvTexture == null)
        {
            return;
        }
        for (int i = 0; i < uvTexture.Length; i++)
        {
            Renderer r = uvTexture[i].renderer;
            r.material.mainTextureScale = new Vector2(1, length/1.8f);
            uvTexture[i].localScale = new Vector3(uvTexture[i].localScale.x, 1, length);
        }
    }

    /// <summary>
    /// 重新设置UV纹理长度.
    /// </summary>
    public void ReSetUVTexture()
    {
        Instance.SetUVTexture(Instance.distance);
    }
}
