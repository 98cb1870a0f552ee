using UnityEngine;

/// <summary>
/// The reward of a finished rewarded ad; the caller sets watchVideoAds to say which it earns.
/// </summary>
public static class Data
{
    public static int watchVideoAds;
    public const int FreeCashGift = 500;

    public static void RewardedAdWatched()
    {
        switch (watchVideoAds)
        {
        case 1:
            CountVideo("Pack1", 15, 1000);
            break;
        case 2:
            CountVideo("Pack2", 25, 2500);
            break;
        case 3:
            CountVideo("Pack3", 40, 4000);
            break;
        case 4:
            CountVideo("UnLockGameAll", 70, 0);
            break;
        case 5:
            GrantPack(FreeCashGift);
            break;
        case 6:
            Object.FindObjectOfType<MainMenuHandler>().SkipLevelAfterAd();
            break;
        case 7:
            Object.FindObjectOfType<GamePlayHandler>().NextLevel();
            break;
        }
    }

    // One more video towards a pack; at its target the count starts again and the pack is granted.
    static void CountVideo(string key, int target, int cash)
    {
        int watched = PlayerPrefs.GetInt(key) + 1;
        if (watched < target)
        {
            PlayerPrefs.SetInt(key, watched);
            return;
        }
        PlayerPrefs.SetInt(key, 0);
        GrantPack(cash);
    }

    // As the store's paid packs: cash, or with cash 0 every level and soldier.
    public static void GrantPack(int cash)
    {
        if (cash > 0)
        {
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") + cash);
        }
        else
        {
            Object.FindObjectOfType<MainMenuHandler>().UnLockAllGame();
        }
    }
}
