/// <summary>
/// Holds an enum naming three screen states: choose, game and share menu.
/// </summary>
public class Enums
{

    public enum ScreenState
    {
        ChooseScreen,
        GameScreen,
        ShareMenu
    }
}
