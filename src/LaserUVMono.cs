/*
 * Once Init runs, shifts the texture's main offset down by range every interval seconds without
 * end, with each pass starting a fresh coroutine for the next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LaserUVMono : MonoBehaviour
{
    public Transform uvTexture;
    public float interval;
    public float range;

    public void Init()
    {
        StartCoroutine(PlayUVAnim());
    }

    private IEnumerator PlayUVAnim()
    {
        yield return new WaitForSeconds(interval);
        uvTexture.renderer.material.mainTextureOffset = new Vector2(uvTexture.renderer.material.mainTextureOffset.x, uvTexture.renderer.material.mainTextureOffset.y - range);
        StartCoroutine(PlayUVAnim());
    }
}
