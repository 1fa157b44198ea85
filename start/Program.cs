using System;
using System.Globalization;
using UnityEngine;

// The host's part of the start: the objects the boot scene held, then the engine's frame loop.
public static class Program
{
    public static int Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 0f;
        PointAtStandIns();
        MakeBootScene();
        FrameLoop.Run(seconds);
        return 0;
    }

    static string s_StandIn;

    // The game's servers are not here: each setting not set points at the stand-in on this machine.
    public static void PointAtStandIns()
    {
        StandIn("GAME_NOTICE_URL", "notices.json?g=Home&m=Notice/Index&a=index");
        StandIn("GAME_BULLETIN_URL", "GongGao.xml");
        StandIn("GAME_CDN_URL", "cdn");
        StandIn("GAME_APP_URL", "app");
    }

    static void StandIn(string setting, string path)
    {
        if (Environment.GetEnvironmentVariable(setting) == null)
            Environment.SetEnvironmentVariable(setting, (s_StandIn ??= new NoticeServer().url) + path);
    }

    /// <summary>
    /// A "UI Root" with NGUI's UIRoot and a child "Camera", a main camera tagged MainCamera, the
    /// weapon screen's display camera tagged Ammunition, the announcement's "BulletinLoader", and the
    /// "Main" object whose Main component starts the game.
    /// </summary>
    public static void MakeBootScene()
    {
        GameObject uiRoot = new GameObject("UI Root");
        uiRoot.AddComponent<UIRoot>();
        GameObject uiCamera = new GameObject("Camera");
        uiCamera.transform.parent = uiRoot.transform;
        uiCamera.AddComponent<Camera>();
        uiCamera.AddComponent<UICamera>();

        GameObject mainCamera = new GameObject("Main Camera");
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();

        GameObject ammunition = new GameObject("Ammunition Camera");
        ammunition.tag = "Ammunition";
        ammunition.AddComponent<Camera>();

        new GameObject("BulletinLoader").AddComponent<BulletinLoader>();
        new GameObject("Main").AddComponent<Main>();
    }
}
