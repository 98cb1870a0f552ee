/// <summary>
/// Store links opened from the menus.
/// </summary>
public static class AdsIds
{
    public static string reviewUrl = "https://example.com/store/review";
    public static string moreGames = "https://example.com/store/more-games";
}
