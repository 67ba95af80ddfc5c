/// <summary>
/// Window ids of GameWindowInterface; the name is the window's registry name.
/// </summary>
public enum GameWindow
{
    None,
    Shop,
    DailyBonus,
    LevelSelect,
    Setting,
    Help
}
