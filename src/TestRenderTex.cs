/*
 * Renders the main camera into a render texture and shows it on a UITexture, creating a 512x512
 * texture with a 16-bit depth buffer when none is assigned. R toggles whether Update keeps
 * reassigning it; while toggled off, the last assigned texture stays shown.
 */
using UnityEngine;

public class TestRenderTex : MonoBehaviour
{
    public RenderTexture rt;
    public UITexture texture;

    Camera cam;

    bool isVisible = true;
    void Awake()
    {
        if (rt == null)
        {
            rt = new RenderTexture(512, 512, 16);
        }

        if (cam == null) cam = Camera.main;
        cam.targetTexture = rt;

        if (texture == null)
        {
            texture = GetComponent<UITexture>();
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            isVisible = !isVisible;
        }

        if (isVisible)
        {
            texture.mainTexture = cam.targetTexture;
        }
    }
}
