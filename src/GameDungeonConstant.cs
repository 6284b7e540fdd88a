/// <summary>
/// Holds the string names used to go to the title, home, store, information, setting and gameplay
/// screens.
/// </summary>
public class GameDungeonConstant
{
    //Go to Screen
    public const string TitleScreen = "Title";
    public const string HomeScreen = "Home";
    public const string StoreScreen = "Store";
    public const string InformationScreen = "InformationGame";
    public const string SettingScreen = "Setting";
    public const string PlayScreen = "Gameplay";
}
