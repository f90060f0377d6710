/// <summary>
/// What the current session has chosen; kept in memory only, so a restart begins afresh.
/// </summary>
public static class GameState
{
    public static Discipline CurrentDiscipline;
    public static bool Is2PlayerGame;
    /// <summary>
    /// Set by the level-up screen's "Play now", so the menu opens on the discipline panel.
    /// </summary>
    public static bool GoToDiscipline;
    /// <summary>
    /// Set when the player comes back from a game, so the menu skips its tap-to-start panel.
    /// </summary>
    public static bool SkipTapToStart;
    public static bool TrailerInvisibleButtons;
}
