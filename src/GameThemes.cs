/// <summary>
/// The three slot levels; each has its own art and reel symbols (LevelSelector).
/// </summary>
public enum GameThemes
{
    Level1,
    Level2,
    Level3
}
