/// <summary>
/// The level window.
/// </summary>
public class LevelSelect : GameWindowInterface
{
}
