/// <summary>
/// The game's two play modes: treasure hunt and normal.
/// </summary>
public enum GameMode
{
    Treasure_hunt,
    Normal
}
