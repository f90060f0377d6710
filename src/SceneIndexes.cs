/// <summary>
/// Build indexes of the two scenes every game passes through.
/// </summary>
public static class SceneIndexes
{
    public const int MAIN_MENU = 0;
    public const int UI_SCENE = 1;
}
