/// <summary>
/// The player's choices; the level select sets the level being played.
/// </summary>
public class Preferences {
    public static Preferences Instance = new Preferences();
    public int Level;
}
