/*
 * Shows a rewarded video from Unity Ads when it is ready and from GoogleMobileAd otherwise, then
 * opens the result window after the video. Google ad events are hooked in Start and released in
 * OnDisable.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class RewardControl : MonoBehaviour
{
	public static RewardControl Instance;
	private ShowOptions options;
	private bool hasInterstitialCB;
	public GameObject resultWindow;

    private string zoneID = "rewardedVideo";

	void Awake()
    {
		Instance = this;
    }

	void Start()
	{
		GoogleMobileAd.OnRewardedVideoLoaded += HandleOnRewardedVideoLoaded;
		GoogleMobileAd.OnRewardedVideoAdClosed += HandleOnRewardedVideoAdClosed;
    GoogleMobileAd.LoadRewardedVideo();
	}

	void OnDisable(){
		GoogleMobileAd.OnRewardedVideoLoaded -= HandleOnRewardedVideoLoaded;
		GoogleMobileAd.OnRewardedVideoAdClosed -= HandleOnRewardedVideoAdClosed;
	}

	public bool CheckRewardAd()
    {
        bool ready = false;

        // Ready if either provider has a video.
        if (Advertisement.IsReady() || GoogleMobileAd.IsRewardedVideoReady) {
			ready = true;
		}
        else
        {
            ready = false;
        }
        return ready;
    }

    public void ShowRewardAd()
	{
		if (Advertisement.IsReady()) {
			if (string.IsNullOrEmpty(zoneID))
				zoneID = null;
			options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show(zoneID, options);
		}
		else {
		    GoogleMobileAd.ShowRewardedVideo();
        }

	}

	void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		// On the Unity Ads path only a finished video opens the window; skipped and failed results
		// do nothing.
		case ShowResult.Finished:
			{
				if (resultWindow != null)
					resultWindow.SetActive (true);
			}
			break;
		case ShowResult.Skipped:
			break;
		case ShowResult.Failed:
			break;
		}
	}

    void HandleOnRewardedVideoLoaded()
    {

    }

	/// <summary>
	/// On the Google path the window opens whenever the video closes, with no check on how it
	/// ended.
	/// </summary>
	void HandleOnRewardedVideoAdClosed()
	{
		if (resultWindow != null)
			resultWindow.SetActive (true);

		// Loads the next video so the Google side can report ready at the next check.
		GoogleMobileAd.LoadRewardedVideo();
	}

}
