/*
 * Wraps Unity Ads display calls for two placements: an interstitial shown only when ready, and a
 * rewarded video whose outcome is handed back to the caller as a bool.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class ShowAd : MonoBehaviour
{
    private string UNITY_GAME_ID = string.Empty;

    void Start()
    {
    }


    public void ShowUnityInterstitial()
    {
        if (Advertisement.IsReady("defaultZone"))
        {
            Advertisement.Show("defaultZone");
        }
    }


    public bool PlayUnityVideoAd()
    {
        if (Advertisement.IsReady("rewardedVideoZone"))
        {
            bool resultBool = true;

            var options = new ShowOptions();

            // Finished sets the flag true; Skipped and Failed set it false.
            options.resultCallback = (result) =>
            {
                switch (result)
                {
                    case ShowResult.Finished:
                        resultBool = true;
                        break;
                    case ShowResult.Skipped:
                        resultBool = false;
                        break;
                    case ShowResult.Failed:
                        resultBool = false;
                        break;
                }
            };

            Advertisement.Show("rewardedVideoZone", options);

            return resultBool;
        }

        // Returned without showing anything when the rewarded placement isn't ready, so Shop
        // grants no reward.
        return false;
    }
}
