/// <summary>
/// State of a level in CarParkGameRule.
/// </summary>
public enum GameState
{
    runing,
    pause,
    win,
    fail
}
