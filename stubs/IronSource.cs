// Stands in for the IronSource Unity plugin (demand-only interstitials and rewarded videos, banner
// events). No network: a load succeeds on a later frame, a show raises opened, then show-succeeded or
// rewarded, then closed on the following frames. IronSource.loadSucceeds (default true) lets a test
// make every load fail and every rewarded video unavailable instead.
using System;
using System.Collections.Generic;
using UnityEngine;

public class IronSource
{
    /// <summary>
    /// Whether loads succeed and rewarded videos are available; a test's own switch.
    /// </summary>
    public static bool loadSucceeds = true;

    private static IronSource s_Agent;
    private HashSet<string> m_ReadyInterstitials = new HashSet<string>();

    public static IronSource Agent
    {
        get
        {
            if (s_Agent == null)
            {
                s_Agent = new IronSource();
            }
            return s_Agent;
        }
    }

    public bool isISDemandOnlyInterstitialReady(string instanceId)
    {
        return m_ReadyInterstitials.Contains(instanceId);
    }

    /// <summary>
    /// Demand-only rewarded videos load by themselves, so one is available whenever loads succeed.
    /// </summary>
    public bool isISDemandOnlyRewardedVideoAvailable(string instanceId)
    {
        return loadSucceeds;
    }

    public void loadISDemandOnlyInterstitial(string instanceId)
    {
        IronSourceEvents.S.Post(() =>
        {
            if (loadSucceeds)
            {
                m_ReadyInterstitials.Add(instanceId);
                IronSourceEvents.RaiseInterstitialAdReady(instanceId);
            }
            else
            {
                IronSourceEvents.RaiseInterstitialAdLoadFailed(instanceId, new IronSourceError("No fill"));
            }
        });
    }

    public void showISDemandOnlyInterstitial(string instanceId)
    {
        IronSourceEvents.S.Post(() =>
        {
            if (!m_ReadyInterstitials.Remove(instanceId))
            {
                IronSourceEvents.RaiseInterstitialAdShowFailed(instanceId, new IronSourceError("No ads to show"));
                return;
            }
            IronSourceEvents.RaiseInterstitialAdOpened(instanceId);
            IronSourceEvents.S.Post(() =>
            {
                IronSourceEvents.RaiseInterstitialAdShowSucceeded(instanceId);
                IronSourceEvents.S.Post(() => IronSourceEvents.RaiseInterstitialAdClosed(instanceId));
            });
        });
    }

    public void showISDemandOnlyRewardedVideo(string instanceId)
    {
        IronSourceEvents.S.Post(() =>
        {
            if (!loadSucceeds)
            {
                IronSourceEvents.RaiseRewardedVideoAdShowFailed(instanceId, new IronSourceError("No ads to show"));
                return;
            }
            IronSourceEvents.RaiseRewardedVideoAdOpened(instanceId);
            IronSourceEvents.S.Post(() =>
            {
                IronSourceEvents.RaiseRewardedVideoAdRewarded(instanceId, new IronSourcePlacement());
                IronSourceEvents.S.Post(() =>
                {
                    IronSourceEvents.RaiseRewardedVideoAdClosed(instanceId);
                    // The next video loads by itself.
                    IronSourceEvents.S.Post(() => IronSourceEvents.RaiseRewardedVideoAvailabilityChanged(instanceId, loadSucceeds));
                });
            });
        });
    }
}

/// <summary>
/// Holds only a description in this stub; the plugin's error also carries a numeric code.
/// </summary>
public class IronSourceError
{
    private string m_Description;

    public IronSourceError(string description)
    {
        m_Description = description;
    }

    public string getDescription()
    {
        return m_Description;
    }
}

/// <summary>
/// Empty in this stub, so a rewarded event carries no reward name or amount, unlike the plugin's
/// IronSourcePlacement.
/// </summary>
public class IronSourcePlacement
{
}

/// <summary>
/// The plugin's callback object: a hidden GameObject "IronSourceEvents" that raises the SDK's events
/// on later frames.
/// </summary>
public class IronSourceEvents : MonoBehaviour
{
    private static IronSourceEvents s_Instance;
    private List<Action> m_Pending = new List<Action>();

    /// <summary>
    /// No banner event is ever raised by this stub; the plugin raises them as a banner loads,
    /// fails, is clicked, or opens and leaves screens.
    /// </summary>
    public static event Action onBannerAdLoadedEvent;
    public static event Action<IronSourceError> onBannerAdLoadFailedEvent;
    public static event Action onBannerAdClickedEvent;
    public static event Action onBannerAdScreenPresentedEvent;
    public static event Action onBannerAdScreenDismissedEvent;
    public static event Action onBannerAdLeftApplicationEvent;

    public static event Action<string> onInterstitialAdReadyDemandOnlyEvent;
    public static event Action<string, IronSourceError> onInterstitialAdLoadFailedDemandOnlyEvent;
    public static event Action<string> onInterstitialAdShowSucceededDemandOnlyEvent;
    public static event Action<string, IronSourceError> onInterstitialAdShowFailedDemandOnlyEvent;
    /// <summary>
    /// Never raised here; the plugin raises the click events of both formats when the user taps an
    /// ad.
    /// </summary>
    public static event Action<string> onInterstitialAdClickedDemandOnlyEvent;
    public static event Action<string> onInterstitialAdOpenedDemandOnlyEvent;
    public static event Action<string> onInterstitialAdClosedDemandOnlyEvent;

    public static event Action<string> onRewardedVideoAdOpenedDemandOnlyEvent;
    public static event Action<string> onRewardedVideoAdClosedDemandOnlyEvent;
    public static event Action<string, bool> onRewardedVideoAvailabilityChangedDemandOnlyEvent;
    public static event Action<string, IronSourcePlacement> onRewardedVideoAdRewardedDemandOnlyEvent;
    public static event Action<string, IronSourceError> onRewardedVideoAdShowFailedDemandOnlyEvent;
    public static event Action<string, IronSourcePlacement> onRewardedVideoAdClickedDemandOnlyEvent;

    public static IronSourceEvents S
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new GameObject("IronSourceEvents").AddComponent<IronSourceEvents>();
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// Runs the action on the next frame.
    /// </summary>
    internal void Post(Action action)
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

    internal static void RaiseInterstitialAdReady(string instanceId)
    {
        onInterstitialAdReadyDemandOnlyEvent?.Invoke(instanceId);
    }

    internal static void RaiseInterstitialAdLoadFailed(string instanceId, IronSourceError error)
    {
        onInterstitialAdLoadFailedDemandOnlyEvent?.Invoke(instanceId, error);
    }

    internal static void RaiseInterstitialAdOpened(string instanceId)
    {
        onInterstitialAdOpenedDemandOnlyEvent?.Invoke(instanceId);
    }

    internal static void RaiseInterstitialAdShowSucceeded(string instanceId)
    {
        onInterstitialAdShowSucceededDemandOnlyEvent?.Invoke(instanceId);
    }

    internal static void RaiseInterstitialAdShowFailed(string instanceId, IronSourceError error)
    {
        onInterstitialAdShowFailedDemandOnlyEvent?.Invoke(instanceId, error);
    }

    internal static void RaiseInterstitialAdClosed(string instanceId)
    {
        onInterstitialAdClosedDemandOnlyEvent?.Invoke(instanceId);
    }

    internal static void RaiseRewardedVideoAdOpened(string instanceId)
    {
        onRewardedVideoAdOpenedDemandOnlyEvent?.Invoke(instanceId);
    }

    internal static void RaiseRewardedVideoAdRewarded(string instanceId, IronSourcePlacement placement)
    {
        onRewardedVideoAdRewardedDemandOnlyEvent?.Invoke(instanceId, placement);
    }

    internal static void RaiseRewardedVideoAdShowFailed(string instanceId, IronSourceError error)
    {
        onRewardedVideoAdShowFailedDemandOnlyEvent?.Invoke(instanceId, error);
    }

    internal static void RaiseRewardedVideoAdClosed(string instanceId)
    {
        onRewardedVideoAdClosedDemandOnlyEvent?.Invoke(instanceId);
    }

    internal static void RaiseRewardedVideoAvailabilityChanged(string instanceId, bool available)
    {
        onRewardedVideoAvailabilityChangedDemandOnlyEvent?.Invoke(instanceId, available);
    }
}
