// Stands in for the Mintegral Unity plugin (rewarded video, interstitial video, interactive and
// interstitial ads). No network: a request succeeds on a later frame (load-success, then loaded), a show
// raises shown, then closed/dismissed on the following frames. Mintegral.loadSucceeds (default true)
// lets a test make every request fail instead. The campaign types MTGCampaign, MTGCampaignArrayWrapper,
// MTGTemplateWrapper and MTGCampaignTrack are the game's own (src/MTGCampaign.cs).
using System;
using System.Collections.Generic;
using UnityEngine;

public class Mintegral
{
    /// <summary>
    /// Whether requests succeed; a test's own switch.
    /// </summary>
    public static bool loadSucceeds = true;

    public static void setConsentStatusInfoType(int statusType)
    {
    }

    public static void initMTGSDK(string appId, string appKey)
    {
    }

    public static void loadRewardedVideoPluginsForAdUnits(string[] rewardedVideoAdUnitIds)
    {
    }

    public static void loadInterstitialVideoPluginsForAdUnits(MTGInterstitialVideoInfo[] interstitialVideoAdUnitIds)
    {
    }

    public static void loadInterActivePluginsForAdUnits(MTGInterActiveInfo[] interActiveAdUnitIds)
    {
    }

    public static void requestRewardedVideo(string adUnitId)
    {
        MintegralManager.S.RequestRewardedVideo(adUnitId);
    }

    public static bool isVideoReadyToPlay(string adUnitId)
    {
        return MintegralManager.S.m_ReadyRewardedVideos.Contains(adUnitId);
    }

    public static void showRewardedVideo(string adUnitId, string rewardId = "rewardid", string userId = "userId")
    {
        MintegralManager.S.ShowRewardedVideo(adUnitId);
    }

    public static void requestInterstitialVideo(string adUnitId)
    {
        MintegralManager.S.RequestInterstitialVideo(adUnitId);
    }

    public static bool isInterstitialVideoReady(string adUnitId)
    {
        return MintegralManager.S.m_ReadyInterstitialVideos.Contains(adUnitId);
    }

    public static void showInterstitialVideo(string adUnitId)
    {
        MintegralManager.S.ShowInterstitialVideo(adUnitId);
    }

    public static void requestInterActiveAd(string adUnitId)
    {
        MintegralManager.S.RequestInterActive(adUnitId);
    }

    public static bool isInterActiveReady(string adUnitId)
    {
        return MintegralManager.S.m_ReadyInterActives.Contains(adUnitId);
    }

    public static void showInterActiveAd(string adUnitId)
    {
        MintegralManager.S.ShowInterActive(adUnitId);
    }

    public static void requestInterstitialAd(string adUnitId)
    {
        MintegralManager.S.RequestInterstitial(adUnitId);
    }

    public static bool isInterstitialAdReady(string adUnitId)
    {
        return MintegralManager.S.m_ReadyInterstitials.Contains(adUnitId);
    }

    public static void showInterstitialAd(string adUnitId)
    {
        MintegralManager.S.ShowInterstitial(adUnitId);
    }
}

/// <summary>
/// The plugin's callback object: a hidden GameObject "MintegralManager" that raises the SDK's events on
/// later frames.
/// </summary>
public class MintegralManager : MonoBehaviour
{
    public class MTGRewardData
    {
    }

    private static MintegralManager s_Instance;
    private List<Action> m_Pending = new List<Action>();
    internal HashSet<string> m_ReadyRewardedVideos = new HashSet<string>();
    internal HashSet<string> m_ReadyInterstitialVideos = new HashSet<string>();
    internal HashSet<string> m_ReadyInterActives = new HashSet<string>();
    internal HashSet<string> m_ReadyInterstitials = new HashSet<string>();

    public static event Action<string> onRewardedVideoLoadSuccessEvent;
    public static event Action<string> onRewardedVideoLoadedEvent;
    public static event Action<string> onRewardedVideoFailedEvent;
    public static event Action<string> onRewardedVideoShownFailedEvent;
    public static event Action onRewardedVideoShownEvent;
    public static event Action<string> onRewardedVideoClickedEvent;
    public static event Action<MTGRewardData> onRewardedVideoClosedEvent;

    public static event Action<string> onInterstitialVideoLoadSuccessEvent;
    public static event Action<string> onInterstitialVideoLoadedEvent;
    public static event Action<string> onInterstitialVideoFailedEvent;
    public static event Action<string> onInterstitialVideoShownEvent;
    public static event Action<string> onInterstitialVideoShownFailedEvent;
    public static event Action<string> onInterstitialVideoClickedEvent;
    public static event Action<string> onInterstitialVideoDismissedEvent;

    public static event Action<string> onInterActiveLoadSuccessEvent;
    public static event Action<string> onInterActiveMaterialLoadSuccessEvent;
    public static event Action<string> onInterActiveFailedEvent;
    public static event Action<string> onInterActiveShownEvent;
    public static event Action<string> onInterActiveShownFailedEvent;
    public static event Action<string> onInterActiveClickedEvent;
    public static event Action<string> onInterActiveDismissedEvent;

    public static event Action<string> onInterstitialLoadedEvent;
    public static event Action<string> onInterstitialFailedEvent;
    public static event Action<string> onInterstitialShownEvent;
    public static event Action<string> onInterstitialShownFailedEvent;
    public static event Action<string> onInterstitialClickedEvent;
    public static event Action<string> onInterstitialDismissedEvent;

    internal static MintegralManager S
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new GameObject("MintegralManager").AddComponent<MintegralManager>();
            }
            return s_Instance;
        }
    }

    internal void RequestRewardedVideo(string adUnitId)
    {
        Post(() =>
        {
            if (!Mintegral.loadSucceeds)
            {
                onRewardedVideoFailedEvent?.Invoke("No fill: " + adUnitId);
                return;
            }
            m_ReadyRewardedVideos.Add(adUnitId);
            onRewardedVideoLoadSuccessEvent?.Invoke(adUnitId);
            onRewardedVideoLoadedEvent?.Invoke(adUnitId);
        });
    }

    internal void ShowRewardedVideo(string adUnitId)
    {
        Post(() =>
        {
            if (!m_ReadyRewardedVideos.Remove(adUnitId))
            {
                onRewardedVideoShownFailedEvent?.Invoke(adUnitId);
                return;
            }
            onRewardedVideoShownEvent?.Invoke();
            Post(() => onRewardedVideoClosedEvent?.Invoke(new MTGRewardData()));
        });
    }

    internal void RequestInterstitialVideo(string adUnitId)
    {
        Request(m_ReadyInterstitialVideos, adUnitId, () => onInterstitialVideoLoadSuccessEvent,
            () => onInterstitialVideoLoadedEvent, () => onInterstitialVideoFailedEvent);
    }

    internal void ShowInterstitialVideo(string adUnitId)
    {
        Show(m_ReadyInterstitialVideos, adUnitId, () => onInterstitialVideoShownEvent,
            () => onInterstitialVideoShownFailedEvent, () => onInterstitialVideoDismissedEvent);
    }

    internal void RequestInterActive(string adUnitId)
    {
        Request(m_ReadyInterActives, adUnitId, () => onInterActiveLoadSuccessEvent,
            () => onInterActiveMaterialLoadSuccessEvent, () => onInterActiveFailedEvent);
    }

    internal void ShowInterActive(string adUnitId)
    {
        Show(m_ReadyInterActives, adUnitId, () => onInterActiveShownEvent,
            () => onInterActiveShownFailedEvent, () => onInterActiveDismissedEvent);
    }

    internal void RequestInterstitial(string adUnitId)
    {
        Request(m_ReadyInterstitials, adUnitId, null, () => onInterstitialLoadedEvent, () => onInterstitialFailedEvent);
    }

    internal void ShowInterstitial(string adUnitId)
    {
        Show(m_ReadyInterstitials, adUnitId, () => onInterstitialShownEvent,
            () => onInterstitialShownFailedEvent, () => onInterstitialDismissedEvent);
    }

    /// <summary>
    /// The events are read when the frame comes, so handlers added after the call still hear them.
    /// </summary>
    private void Request(HashSet<string> ready, string adUnitId, Func<Action<string>> loadSuccess,
        Func<Action<string>> loaded, Func<Action<string>> failed)
    {
        Post(() =>
        {
            if (!Mintegral.loadSucceeds)
            {
                failed()?.Invoke("No fill: " + adUnitId);
                return;
            }
            ready.Add(adUnitId);
            if (loadSuccess != null)
            {
                loadSuccess()?.Invoke(adUnitId);
            }
            loaded()?.Invoke(adUnitId);
        });
    }

    private void Show(HashSet<string> ready, string adUnitId, Func<Action<string>> shown,
        Func<Action<string>> shownFailed, Func<Action<string>> dismissed)
    {
        Post(() =>
        {
            if (!ready.Remove(adUnitId))
            {
                shownFailed()?.Invoke(adUnitId);
                return;
            }
            shown()?.Invoke(adUnitId);
            Post(() => dismissed()?.Invoke(adUnitId));
        });
    }

    /// <summary>
    /// Runs the action on the next frame.
    /// </summary>
    private void Post(Action action)
    {
        m_Pending.Add(action);
    }

    private void Update()
    {
        List<Action> due = m_Pending;
        m_Pending = new List<Action>();
        foreach (Action action in due)
        {
            action();
        }
    }
}

public struct MTGInterActiveInfo
{
    public string adUnitId;
}

public struct MTGInterstitialVideoInfo
{
    public string adUnitId;
}

[Serializable]
public struct MTGTemplate
{
}
