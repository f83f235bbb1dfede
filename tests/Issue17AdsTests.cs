/*
 * Tests the ad networks. At startup the host log must show each adapter initialising and each
 * rewarded handler preloading. In-process tests build AdsMgr or single handlers from the ad tables
 * and step the engine loop frame by frame so loads and shows can finish. Static loadSucceeds flags
 * on IronSource, Mintegral and Fyber decide whether loads succeed, and every test that changes
 * them sets them back to true in finally because they are shared by all tests.
 */
using System.Collections.Generic;
using Ixberex;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Issue17AdsTests
    {
        [Fact]
        public void AtStartEachNetworkInitialisesAndItsRewardHandlersPreloadAndLoad()
        {
            using (var host = new HostRun())
            {
                TowerSave.Write(host.dataDir, 3, "10");
                host.Run("wait 3");
                // Each adapter's class name is followed by its network key in parentheses, and all
                // four must report init True.
                foreach (string adapter in new[] { "IronSourceAdsAdapter (ironsource)", "MintegralAdsAdpter (mintegral)", "MinteAdsAdpter (minte)", "FyberAdsAdapter (fyber)" })
                {
                    Assert.Contains("AbstractAdsAdapter: " + adapter + " init: True", host.log);
                }
                foreach (string handler in new[] { "IronSourceRewardVideoHandler ironsource_reward", "MintegralRewardVideoHandler mintegral_reward", "MintegralInterActiveHandler minte_interactive", "FyberRewardHandler fyber_reward" })
                {
                    Assert.Contains("AdsMgr: preload " + handler + ": requested", host.log);
                }
                // Only these three handlers must report loaded; IronSource's reward handler is
                // checked above only for its preload request.
                foreach (string handler in new[] { "MintegralRewardVideoHandler mintegral_reward", "MintegralInterActiveHandler minte_interactive", "FyberRewardHandler fyber_reward" })
                {
                    Assert.Contains("AdHandler: " + handler + " loaded", host.log);
                }
                // StartupTests.Errors pulls the error lines from the log, and the unregistered
                // PropertyShowPanel error is the only one allowed.
                Assert.Equal(new[] { "[Error] UIMgr: panel is not registered: PropertyShowPanel" }, StartupTests.Errors(host.log));
            }
        }

        /// <summary>
        /// Advances the engine loop by whole fixed frames so queued ad callbacks run without any
        /// real waiting.
        /// </summary>
        private static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                EngineLoop.RunFrame(EngineLoop.FrameTime);
            }
        }

        /// <summary>
        /// Both tables must be parsed before AdsMgr or any handler is initialised, because handlers
        /// are built from their rows.
        /// </summary>
        private static void LoadAdTables()
        {
            TDAdConfigTable.Parse(TowerSave.Table("AdConfig"));
            TDAdPlacementTable.Parse(TowerSave.Table("AdPlacement"));
        }

        /// <summary>
        /// Shows the rewarded ad of the handler that AdsMgr picks for "MainReward"; after the show has
        /// started, sets whether Mintegral's next loads succeed. Returns the handler's class name.
        /// </summary>
        private static string ShowMainReward(bool mintegralLoadsAfter)
        {
            // The cast assumes that the handler AdsMgr picks as ready for the main reward
            // placement is a full-screen handler.
            var handler = (AdFullScreenHandler)TSingleton<AdsMgr>.S.GetReadyHandler(AdsMgrExtend.MAIN_REWARD_PLACEMENT);
            bool? rewarded = null;
            Assert.True(handler.ShowAd(isRewarded => rewarded = isRewarded));
            // The flag is set only after the show has started, so it controls the loads that
            // follow this show and not the one already done.
            Mintegral.loadSucceeds = mintegralLoadsAfter;
            RunFrames(10);
            // The callback runs within the ten frames and reports a reward; before that, rewarded
            // is still null.
            Assert.True(rewarded);
            return handler.GetType().Name;
        }

        [Fact]
        public void TheReadyNetworkChosenThroughTheStandInsShowsARewardedAdAndRewards()
        {
            LoadAdTables();
            IronSource.loadSucceeds = false;
            Mintegral.loadSucceeds = true;
            FyberPlugin.FyberCallback.loadSucceeds = true;
            try
            {
                TSingleton<AdsMgr>.S.InitAllAdData();
                RunFrames(3);
                // Because Mintegral does not reload after its shows, each show picks a different
                // ready handler, and the fourth show, after IronSource can load again, picks
                // IronSource's handler.
                var shown = new List<string> { ShowMainReward(false), ShowMainReward(false), ShowMainReward(false) };
                IronSource.loadSucceeds = true;
                shown.Add(ShowMainReward(false));
                Assert.Equal(new[] { "MintegralRewardVideoHandler", "MintegralInterActiveHandler", "FyberRewardHandler", "IronSourceRewardVideoHandler" }, shown);
                // A handler is still ready for the named placement after the four shows.
                Assert.True(TSingleton<AdsMgrExtend>.S.AdsIsReadyByName());
            }
            finally
            {
                IronSource.loadSucceeds = true;
                Mintegral.loadSucceeds = true;
                FyberPlugin.FyberCallback.loadSucceeds = true;
            }
        }

        /// <summary>
        /// Builds one handler of type T outside AdsMgr from the adId's config row, bound to the
        /// main reward placement, so it can be tested alone.
        /// </summary>
        private static T Handler<T>(string adId) where T : AdHandler, new()
        {
            var handler = new T();
            handler.InitHandler(TDAdConfigTable.GetData(adId), new AdInterface(TDAdPlacementTable.GetData(AdsMgrExtend.MAIN_REWARD_PLACEMENT)));
            return handler;
        }

        [Fact]
        public void AHandlerNotReadyShowsNothingAndAFailedShowReportsNoReward()
        {
            LoadAdTables();
            try
            {
                FyberPlugin.FyberCallback.loadSucceeds = false;
                var fyber = Handler<FyberRewardHandler>("fyber_reward");
                fyber.PreLoadAd();
                RunFrames(3);
                bool? result = null;
                // While Fyber loads fail, the handler never becomes ready, ShowAd returns false
                // and the callback never runs, so result stays null.
                Assert.False(fyber.isAdReady);
                Assert.False(fyber.ShowAd(isRewarded => result = isRewarded));
                RunFrames(10);
                Assert.Null(result);

                var ironSource = Handler<IronSourceRewardVideoHandler>("ironsource_reward");
                ironSource.PreLoadAd();
                // ShowAd succeeds right after PreLoadAd without stepping frames; turning
                // IronSource loads off once the show has begun makes it end without a reward, so
                // result becomes false.
                Assert.True(ironSource.ShowAd(isRewarded => result = isRewarded));
                IronSource.loadSucceeds = false;
                RunFrames(10);
                Assert.False(result);
            }
            finally
            {
                IronSource.loadSucceeds = true;
                FyberPlugin.FyberCallback.loadSucceeds = true;
            }
        }

        /// <summary>
        /// Subclass that exposes the protected DoHideAd and m_IsShowing so the test can hide the
        /// banner and read its flag.
        /// </summary>
        private class FyberBanner : FyberBannerHandler
        {
            public bool HideAndIsShowing()
            {
                DoHideAd();
                return m_IsShowing;
            }
        }

        [Fact]
        public void AShownFyberBannerHides()
        {
            LoadAdTables();
            var banner = Handler<FyberBanner>("fyber_banner");
            // PreLoadAd is retried one frame at a time until it returns true, and three more
            // frames let the load finish before the banner is shown.
            while (!banner.PreLoadAd())
            {
                RunFrames(1);
            }
            RunFrames(3);
            Assert.True(banner.ShowAd());
            Assert.False(banner.HideAndIsShowing());
        }
    }
}
