public enum GameWindow
{
    None,
    Shop,
    DailyBonus,
    LevelSelect,
    Setting,
    /// <summary>
    /// The help window is the settings window.
    /// </summary>
    Help = Setting
}
