using System;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using UnityEngine;
using Xunit;

// Boots the game as the start does, in a fresh save folder, and runs its frames.
public static class GameRun
{
    // Runs a test's static scenario with fresh copies of the game, its stand-ins and the start, as a new
    // process would have: the game keeps its managers in static fields.
    public static void Isolated(Action scenario)
    {
        Fresh context = new Fresh();
        Type type = context.LoadFromAssemblyPath(typeof(GameRun).Assembly.Location).GetType(scenario.Method.DeclaringType.FullName);
        try
        {
            type.GetMethod(scenario.Method.Name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, null);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
        finally
        {
            context.Unload();
        }
    }

    class Fresh : AssemblyLoadContext
    {
        public Fresh() : base(true) { }

        protected override Assembly Load(AssemblyName name)
        {
            string file = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
            bool ours = name.Name == "Game" || name.Name == "Stubs" || name.Name == "Start" || name.Name == "Game.Tests";
            return ours ? LoadFromAssemblyPath(file) : null;
        }
    }

    public static void Boot(Action save = null)
    {
        Environment.SetEnvironmentVariable("GAME_PERSISTENT_PATH", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N")));
        Program.PointAtStandIns();
        if (save != null) save();
        Program.MakeBootScene();
    }

    // A returning player's start (intro levels passed, video seen), run until the main menu shows.
    public static void BootToMainMenu()
    {
        Boot(() =>
        {
            PlayerPrefs.SetInt("SaveVersion", 3);
            PlayerPrefs.SetInt("video", 1);
            PlayerPrefs.SetString("GKData", "{\"f\":0,\"c\":0,\"g\":{\"4010\":{\"a\":1,\"g\":1},\"4011\":{\"a\":1,\"g\":1},\"4019\":{\"a\":1,\"g\":-1}}}");
            PlayerPrefs.Save();
        });
        // The start screen destroys itself when it hands over to the main menu.
        if (!Until(() => UIChange.loading == null && UIChange.instance.Cur != null && UIChange.instance.Cur.name == "Main"))
            throw new TimeoutException("the main menu did not show");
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

    // Runs frames for the given game seconds.
    public static void Wait(float seconds)
    {
        Until(() => false, seconds);
    }

    // What the game logs while the action runs.
    public static string Logged(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(console); console.Write(log.ToString()); }
        return log.ToString();
    }

    public static bool Showing<T>() where T : UIBase
    {
        return UIManager.GetUI<T>(false) != null && UIManager.GetUI<T>(false).InShowing();
    }

    // The screen of that name is up.
    public static bool Showing(string ui)
    {
        UIBase b;
        return UIManager.Instance.m_UIDict.TryGetValue(ui, out b) && b.InShowing();
    }

    // The screen is up and its fade-in is over (a switch asked for during a fade is dropped).
    public static bool Shown<T>() where T : UIBase
    {
        bool shown = Until(() => Showing<T>(), 5);
        Wait(0.5f);
        return shown;
    }

    // The top bar's back button, until the screen it goes back to is up.
    public static void Back(string to)
    {
        Assert.True(UIChange.top.InShowing());
        UICamera.Click(UIChange.top.btnBack.gameObject);
        Assert.True(Until(() => UIChange.instance.Cur.name == to, 5));
        Wait(0.5f);
    }

    // Opens the car shop and pages right to the given car.
    public static CarShop OpenCarShopAt(int carID)
    {
        UIChange.instance.ChangeTo("CarShop");
        Assert.True(Until(() => UIManager.GetUI<CarShop>(false) != null && UIManager.GetUI<CarShop>(false).car != null && UIManager.GetUI<CarShop>(false).InShowing()));
        CarShop shop = UIManager.GetUI<CarShop>(false);
        for (int i = 0; i < 6 && shop.car.ID != carID; i++)
        {
            int before = shop.car.ID;
            UICamera.Click(CarSwitch.instance.btnLayout.right.gameObject);
            Until(() => shop.car.ID != before, 3f);
            // A tap counts only once the slide (CarSwitch.duration, 5 s) has ended.
            Wait(5.5f);
        }
        Assert.Equal(carID, shop.car.ID);
        Wait(1f);
        return shop;
    }
}
