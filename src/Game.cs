/// <summary>
/// Base for a game mode bound to a UIGame; OnEnable and OnDisable flip enabled, and Play does
/// nothing unless overridden.
/// </summary>
public class Game
{
    protected UIGame game;
    protected bool enabled;
    public Game(UIGame game)
    {
        this.game = game;
        enabled = false;
    }
    public virtual void OnEnable()
    {
        enabled = true;
    }
    public virtual void OnDisable()
    {
        enabled = false;
    }
    public virtual void Play()
    {
    }
}
