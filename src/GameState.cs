/// <summary>
/// Phase of the game: home menus, a run in play, or paused.
/// </summary>
public enum GameState
{
    HOME,
    PLAY,
    PAUSE
}
