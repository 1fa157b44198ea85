/*
 * Begin starts the ready-go animation and shows the game UI fully transparent through Ready. When
 * the animation's finished event fires, RaceNow starts the race.
 */
using UnityEngine;

public class UIGameControl : MonoBehaviour
{
    public static UIGameControl instance;

    public ReadyGO readyGo;

    UIGame game;

    void Awake()
    {
        instance = this;
        readyGo.finished += BeginRace;
    }

    public void Begin()
    {
        readyGo.Play();
        if (game == null)
        {
            game = UIManager.GetUI<UIGame>();
        }
        game.Ready();
    }

    void BeginRace()
    {
        game.RaceNow();
    }
}
