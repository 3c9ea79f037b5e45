/*
 * Checks MelravanSdkUtils ad calls against the ads stub. Each test enables ad kinds, steps frames
 * so loads arrive, plays the viewer on LGMediationAd.OnScreen, and then checks the callbacks,
 * availability and the events LGLogManager recorded. Sent counts recorded events of one name whose
 * JSON contains a text; an empty text matches every event of that name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ByteDance.Union;
using Melravan.SDK;
using UnityEngine;
using Xunit;

/// <summary>
/// Shares the collection with AccountTests, so neither runs beside the other over the static SDK
/// state.
/// </summary>
[Collection("Melravan SDK")]
public class AdsTests : SdkHost
{
    static int Sent(string eventName, string text)
    {
        return LGLogManager.Sent.Count(e => e.Key == eventName && e.Value.Contains(text));
    }

    [Fact]
    public void RewardVideoRewardsOnlyAnAdWatchedToTheEnd()
    {
        sdk.Ads_RewardVideo = true;
        Frames(3);
        Assert.True(MelravanSdkUtils.IsRewardVideoAvailable());
        List<Tuple<bool, bool>> answers = new List<Tuple<bool, bool>>();
        Action<bool, bool> answer = (isRewarded, isJumpLink) => answers.Add(Tuple.Create(isRewarded, isJumpLink));

        MelravanSdkUtils.ShowRewardVideo(answer);
        AbsMediationRewardVideoAd ad = (AbsMediationRewardVideoAd)LGMediationAd.OnScreen;
        ad.WatchToEnd();
        ad.Close();
        // The close queues a reload, which this frame delivers so that the second show finds an
        // ad.
        Frames(1);
        MelravanSdkUtils.ShowRewardVideo(answer);
        ((AbsMediationRewardVideoAd)LGMediationAd.OnScreen).Close();
        Frames(1);

        Assert.Equal(new[] { Tuple.Create(true, false), Tuple.Create(false, false) }, answers);
        Assert.True(MelravanSdkUtils.IsRewardVideoAvailable());
        // Three requests and three logged sends: the first load and one after each close.
        Assert.Equal(3, Sent("melravan_game_request", "\"rit_id\":\"reward-group\""));
        Assert.Equal(3, Sent("melravan_game_send", "\"rit_id\":\"reward-group\",\"ad_code\":\"2000\""));
    }

    [Fact]
    public void NoAdsTestRewardsWithNoAdAndOffersNoFullScreenAd()
    {
        sdk.Ads_FullScreen = true;
        MelravanSdkUtils.NoAdsTest = true;
        Frames(3);
        Tuple<bool, bool> answer = null;
        // No frame follows the show: the rewarded answer comes within the call, with no ad on
        // screen.
        MelravanSdkUtils.ShowRewardVideo((isRewarded, isJumpLink) => answer = Tuple.Create(isRewarded, isJumpLink));

        Assert.True(MelravanSdkUtils.IsRewardVideoAvailable());
        Assert.Equal(Tuple.Create(true, false), answer);
        Assert.False(MelravanSdkUtils.IsShowFullScreenAdAvailable());
    }

    [Fact]
    public void FullScreenAdLoadsForTheScreensOrientationAndTellsWhetherTheViewerClickedThrough()
    {
        sdk.Ads_FullScreen = true;
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        int requests = 0;
        Action onRequest = () => requests++;
        FullScreenAdManager.Mediation_FullScreenVideoAd_OnRequest += onRequest;
        Frames(3);
        FullScreenAdManager.Mediation_FullScreenVideoAd_OnRequest -= onRequest;
        Assert.Equal(1, requests);
        Assert.True(MelravanSdkUtils.IsShowFullScreenAdAvailable());

        List<bool> answers = new List<bool>();
        MelravanSdkUtils.ShowFullScreenAd(answers.Add);
        AbsMediationFullScreenVideoAd ad = (AbsMediationFullScreenVideoAd)LGMediationAd.OnScreen;
        LGMediationFullScreenVideoAdDTO request = (LGMediationFullScreenVideoAdDTO)ad.request;
        Assert.Equal("fullscreen-group", request.android_AdId);
        // Set from the LandscapeLeft orientation chosen before the frames.
        Assert.Equal(2, request.videoPlayOrientation);
        ad.Click();
        ad.Close();
        Frames(1);

        // Closing after a click answers true once, and the close starts a reload that keeps the ad
        // available.
        Assert.Equal(new[] { true }, answers);
        Assert.True(MelravanSdkUtils.IsShowFullScreenAdAvailable());
    }

    [Fact]
    public void AnAdShownBeforeItIsLoadedClosesAtOnceAndLoadsAgain()
    {
        sdk.Ads_FullScreen = true;
        // Two frames, one short of the three the other tests step, so the show finds no loaded ad.
        Frames(2);
        List<bool> answers = new List<bool>();

        MelravanSdkUtils.ShowFullScreenAd(answers.Add);

        Assert.Equal(new[] { false }, answers);
        Assert.Null(LGMediationAd.OnScreen);
        // The first request plus the one that the failed show starts.
        Assert.Equal(2, Sent("melravan_game_request", "fullscreen-group"));
    }

    [Fact]
    public void SplashAdShowsAndWhenSkippedEndsAndLoadsAgain()
    {
        sdk.Ads_Splash = true;
        Frames(3);
        Assert.True(MelravanSdkUtils.IsSplashAdAvailable());

        MelravanSdkUtils.ShowSplashAd();
        AbsMediationSplashAd splash = (AbsMediationSplashAd)LGMediationAd.OnScreen;
        Assert.Equal("splash-group", splash.request.android_AdId);
        Assert.False(MelravanSdkUtils.IsSplashAdAvailable());
        // Skip ends the ad within the call; only the reload waits for the next frame.
        splash.Skip();
        Assert.Null(LGMediationAd.OnScreen);
        Frames(1);

        Assert.True(MelravanSdkUtils.IsSplashAdAvailable());
    }

    [Fact]
    public void AFailedLoadIsReportedWithItsCodeAndRetriedAfterRetryTimeOnTheGameClock()
    {
        sdk.Ads_RewardVideo = sdk.Ads_FullScreen = sdk.Ads_Splash = true;
        sdk.RewardGroupId_Android = sdk.FullScreenGroupId_Android = sdk.SplashAdGroupId_Android = "";
        int splashErrors = 0;
        Action<int, string> onSplashError = (code, message) => splashErrors++;
        AbsMediationAdService.Mediation_SplashAd_OnError += onSplashError;
        Frames(3);
        // Two load failures are logged with the no-ad-id code and the failure result.
        Assert.Equal(2, Sent("melravan_game_send", "\"ad_code\":\"" + AbsMediationAdService.NoAdId + "\",\"result\":\"失败\""));

        // After this long frame the splash has failed once and nothing has been retried yet. The
        // next long frame and one plain frame bring two more requests and a second splash error,
        // so the retry waits on game time.
        Frames(1, 29);
        Assert.Equal(1, splashErrors);
        Assert.Equal(2, Sent("melravan_game_request", ""));
        Frames(1, 2);
        Frames(1);
        AbsMediationAdService.Mediation_SplashAd_OnError -= onSplashError;

        Assert.Equal(2, splashErrors);
        Assert.Equal(4, Sent("melravan_game_request", ""));
        // The failed retries leave no ad kind available.
        Assert.False(MelravanSdkUtils.IsRewardVideoAvailable() || MelravanSdkUtils.IsShowFullScreenAdAvailable() || MelravanSdkUtils.IsSplashAdAvailable());
    }
}
