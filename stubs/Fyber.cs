// Stands in for the Fyber Unity plugin (FyberPlugin): rewarded video, interstitial and banner requests.
// No network: a request answers on a later frame with AdAvailable, and starting an ad raises AdStarted,
// then (rewarded video and interstitial) AdFinished with "CLOSE_FINISHED" on the following frames.
// FyberCallback.loadSucceeds (default true) lets a test make every request answer AdNotAvailable instead.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FyberPlugin
{
    public enum AdFormat
    {
        REWARDED_VIDEO,
        INTERSTITIAL,
        BANNER,
    }

    public class FyberCallback
    {
        /// <summary>
        /// Whether requests are filled; a test's own switch.
        /// </summary>
        public static bool loadSucceeds = true;

        public static event Action<Ad> AdAvailable;
        public static event Action<AdFormat> AdNotAvailable;
        /// <summary>
        /// RequestFail is never raised in this stub; in the plugin it reports a request that itself
        /// failed.
        /// </summary>
        public static event Action<RequestError> RequestFail;
        public static event Action<Ad> AdStarted;
        public static event Action<AdResult> AdFinished;

        internal static void Answer(Ad ad)
        {
            FyberCallbacksManager.Post(() =>
            {
                if (loadSucceeds)
                {
                    AdAvailable?.Invoke(ad);
                }
                else
                {
                    AdNotAvailable?.Invoke(ad.AdFormat);
                }
            });
        }

        internal static void Play(Ad ad)
        {
            FyberCallbacksManager.Post(() =>
            {
                AdStarted?.Invoke(ad);
                if (ad.AdFormat != AdFormat.BANNER)
                {
                    FyberCallbacksManager.Post(() => AdFinished?.Invoke(new AdResult(ad.AdFormat, "CLOSE_FINISHED")));
                }
            });
        }
    }

    public abstract class Ad
    {
        private AdFormat m_AdFormat;

        protected Ad(AdFormat adFormat)
        {
            m_AdFormat = adFormat;
        }

        public AdFormat AdFormat
        {
            get { return m_AdFormat; }
        }

        public virtual void Start()
        {
            FyberCallback.Play(this);
        }
    }

    internal sealed class FullScreenAd : Ad
    {
        public FullScreenAd(AdFormat adFormat) : base(adFormat)
        {
        }
    }

    public class BannerAd : Ad
    {
        internal BannerAd() : base(AdFormat.BANNER)
        {
        }

        /// <summary>
        /// Returns itself without showing anything, where the plugin's DisplayAtBottom and
        /// DisplayAtTop show the banner at that edge of the screen.
        /// </summary>
        public BannerAd DisplayAtBottom()
        {
            return this;
        }

        public BannerAd DisplayAtTop()
        {
            return this;
        }

        /// <summary>
        /// Hide and Destroy do nothing in this stub, while the plugin's hide the banner and free
        /// it.
        /// </summary>
        public void Hide()
        {
        }

        public void Destroy()
        {
        }
    }

    public class AdResult
    {
        internal AdResult(AdFormat adFormat, string message)
        {
            AdFormat = adFormat;
            Message = message;
        }

        public AdFormat AdFormat { get; private set; }

        public string Message { get; private set; }
    }

    public class RequestError
    {
        public string Description { get; private set; }
    }

    public class BannerSize
    {
        public BannerSize(int width, int height)
        {
        }
    }

    public class NetworkBannerSize
    {
        public NetworkBannerSize(string network, BannerSize size)
        {
        }
    }

    public abstract class Requester<T> where T : Requester<T>
    {
        protected abstract Ad MakeAd();

        public void Request()
        {
            FyberCallback.Answer(MakeAd());
        }
    }

    public class RewardedVideoRequester : Requester<RewardedVideoRequester>
    {
        public static RewardedVideoRequester Create()
        {
            return new RewardedVideoRequester();
        }

        public RewardedVideoRequester NotifyUserOnCompletion(bool notify)
        {
            return this;
        }

        protected override Ad MakeAd()
        {
            return new FullScreenAd(AdFormat.REWARDED_VIDEO);
        }
    }

    public class InterstitialRequester : Requester<InterstitialRequester>
    {
        public static InterstitialRequester Create()
        {
            return new InterstitialRequester();
        }

        protected override Ad MakeAd()
        {
            return new FullScreenAd(AdFormat.INTERSTITIAL);
        }
    }

    public class BannerRequester : Requester<BannerRequester>
    {
        public static BannerRequester Create()
        {
            return new BannerRequester();
        }

        /// <summary>
        /// The size is ignored here; the plugin uses it for the named network's banner.
        /// </summary>
        public BannerRequester WithNetworkSize(NetworkBannerSize size)
        {
            return this;
        }

        protected override Ad MakeAd()
        {
            return new BannerAd();
        }
    }

    /// <summary>
    /// The hidden object "FyberCallbacksManager" whose Update raises the callbacks due on a frame.
    /// </summary>
    internal class FyberCallbacksManager : MonoBehaviour
    {
        private static FyberCallbacksManager s_Instance;
        private List<Action> m_Pending = new List<Action>();

        /// <summary>
        /// Runs the action on the next frame.
        /// </summary>
        internal static void Post(Action action)
        {
            if (s_Instance == null)
            {
                s_Instance = new GameObject("FyberCallbacksManager").AddComponent<FyberCallbacksManager>();
            }
            s_Instance.m_Pending.Add(action);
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
}
