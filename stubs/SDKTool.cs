// Stand-in for SDKTool, the ad and analytics SDK bridge. No ad network is reached: a rewarded video
// counts as watched to the end (done callback) unless the host or a test has set closeAds (failed
// callback); interstitials only log. Statistics are logged and kept, in order, in sent.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SDKTool : MonoBehaviour
{
    public static SDKTool _instan;

    /// <summary>The next videos are closed early (not an SDK member: the host's or a test's setting).</summary>
    public bool closeAds;

    /// <summary>Every statistic sent, in order (not an SDK member).</summary>
    public readonly List<string> sent = new List<string>();

    void Awake() => _instan = this;

    public void ShowAd(string adType, string adId, Action done, Action failed = null)
    {
        Debug.Log("ShowAd " + adType + " " + adId);
        if (adType == "Interstitial") return;
        if (closeAds) failed?.Invoke();
        else done?.Invoke();
    }

    public void UMStatistics(int id, string eventName) => Send(id + " " + eventName);
    public void UMFinishLevel(string level) => Send("finish " + level);
    public void UMFailLevel(string level) => Send("fail " + level);

    void Send(string what)
    {
        sent.Add(what);
        Debug.Log("UM " + what);
    }
}
