/*
 * Shows interstitial ads after an optional delay and shows rewarded ads when one is ready. It also
 * passes each finished rewarded ad on as a Unity message to an object set in the Inspector. The
 * completion handler stays attached only while this component exists, so a reward reaches
 * _GetRewardOBJ only during that time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using EasyMobile;

public class AdsNetwork : MonoBehaviour
{
    public GameObject _GetRewardOBJ = null;
    private const string _MSGOnSuccesReward = "WatchRewardSuccess";

    void Start()
    {
        // Subscribed here and removed in OnDestroy, so the static event keeps no destroyed instance.
        Advertising.RewardedAdCompleted += WatchedVideoRewarded;
    }

    void OnDestroy()
    {
        Advertising.RewardedAdCompleted -= WatchedVideoRewarded;
    }

    public void callShowAd(float del = 0)
    {
        StartCoroutine(RunShowAd(del));
    }

    /// <summary>
    /// With a delay of zero or less the ad is shown in the same frame. An ad that is not ready is
    /// skipped, not queued.
    /// </summary>
    IEnumerator RunShowAd(float dl)
    {
        if (dl > 0)
        {
            yield return new WaitForSeconds(dl);
        }

        if (Advertising.IsInterstitialAdReady())
        {
            Advertising.ShowInterstitialAd();
        }
    }

    public bool CheckRewardVideo()
    {
        return Advertising.IsRewardedAdReady();
    }

    public void PlayRewardVideo()
    {
        if (Advertising.IsRewardedAdReady())
        {
            Advertising.ShowRewardedAd();
        }
    }

    private void WatchedVideoRewarded(RewardedAdNetwork network, AdLocation location)
    {
        if (_GetRewardOBJ != null)
        {
            // DontRequireReceiver means a target with no WatchRewardSuccess method raises no
            // error.
            _GetRewardOBJ.SendMessage(_MSGOnSuccesReward, SendMessageOptions.DontRequireReceiver);
        }
    }
}
