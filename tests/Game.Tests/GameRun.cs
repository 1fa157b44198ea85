using System;
using System.IO;
using UnityEngine;

// Boots the game as the start does, in a fresh save folder, and runs its frames.
public static class GameRun
{
    public static void Boot(Action<string> save = null)
    {
        FrameLoop.Reset();
        string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_PERSISTENT_PATH", folder);
        if (Environment.GetEnvironmentVariable("GAME_NOTICE_URL") == null)
            Environment.SetEnvironmentVariable("GAME_NOTICE_URL", new NoticeServer().url + "?g=Home&m=Notice/Index&a=index");
        if (save != null) save(folder);
        Program.MakeBootScene();
    }

    // Runs frames until the condition holds; false if it still doesn't after the given game seconds.
    public static bool Until(Func<bool> condition, float seconds = 60f)
    {
        for (int i = 0; i < seconds / FrameLoop.Step; i++)
        {
            if (condition()) return true;
            FrameLoop.RunFrame();
            System.Threading.Thread.Sleep(1);
        }
        return condition();
    }
}
