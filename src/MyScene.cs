/// <summary>
/// Scenes known to the back key. None is the previous scene before any scene was entered; Quit
/// leaves the game. The other names are the scenes to load.
/// </summary>
public enum MyScene
{
    None,
    Quit,
    Home,
    Game
}
