using UnityEngine;
using UnityEngine.Advertisements;

//The screen the player is on, reported to the ad manager
public enum CurrentScreen
{
    MainMenu,
    Exit,
    LevelSelection,
    GamePlay,
    LevelPaused,
    LevelComplete,
    LevelFailed
}

//Ad positions inside a level
public enum Position
{
    levelMini
}

/// <summary>
/// The game's ad and stats manager. The first instance is kept across scene loads; a copy in a later
/// scene destroys itself. No ad is shown while GameConstants.adsRemoved is set.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public CurrentScreen screen;
    public string rateUsLink;
    public string moreAppsLink;

    //Placement ids asked of the ad network
    private const string interstitialPlacement = "video";
    private const string rewardedPlacement = "rewardedVideo";
    private const string bannerPlacement = "banner";

    //The reward a finished rewarded video grants: 0 revives, any other type gives bullets, -1 none
    private int boundReward = -1;

    public static AdsManager Instance { get; private set; }

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    //Show an interstitial at one of the game's ad points
    public void ShowAdd(int placement)
    {
        Show(interstitialPlacement, null);
    }

    public void ShowAdd1(Position position)
    {
        Show(interstitialPlacement, null);
    }

    public bool InterstitialAvaible(int placement)
    {
        return Advertisement.IsReady(interstitialPlacement);
    }

    public bool InterstitialAvaible(Position position)
    {
        return Advertisement.IsReady(interstitialPlacement);
    }

    public bool RewardedVideoAvaible(int placement = 0)
    {
        return Advertisement.IsReady(rewardedPlacement);
    }

    //The bound reward is granted when the video has played to its end
    public void ShowRewardedVideo()
    {
        Show(rewardedPlacement, GrantReward);
    }

    public void ShowBanner(int placement)
    {
        Show(bannerPlacement, null);
    }

    public void HideBanner()
    {
        Advertisement.Hide(bannerPlacement);
    }

    public void BindReward(int rewardType)
    {
        boundReward = rewardType;
    }

    public void UnBindReward(int rewardType)
    {
        boundReward = -1;
    }

    //Usage stats go to the log
    public void ShowStat(string stat)
    {
        Debug.Log("Stat: " + stat);
    }

    public void OpenRateUsLink()
    {
        Application.OpenURL(rateUsLink);
    }

    public void OpenMoreAppsLink()
    {
        Application.OpenURL(moreAppsLink);
    }

    //Ask the network for a ready ad of that placement, unless ads are removed
    private void Show(string placement, System.Action onFinished)
    {
        if (!GameConstants.adsRemoved && Advertisement.IsReady(placement))
        {
            Advertisement.Show(placement, onFinished);
        }
    }

    private void GrantReward()
    {
        if (boundReward == 0)
        {
            ObjectivesManager.instance.GetReward();
        }
        else if (boundReward > 0)
        {
            ObjectivesManager.instance.GetRewardBullets();
        }
    }
}
