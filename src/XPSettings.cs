/// <summary>
/// Shared settings: not bought, top speed 400, next level MenuChooseBike.
/// </summary>
public class XPSettings
{
    public static bool isBoughtVersion = false;
    public static float topSpeed = 400;
    public static string CurrentLevelToLoad = "MenuChooseBike";
}
