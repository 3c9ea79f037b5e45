// Stand-in for the LightGame SDK's mediation ads (ByteDance.Union): reward video, full-screen video and splash.
// A load with an ad id gives an ad on the next frame; one without an id gives the error event. A shown ad stays
// on screen until the host plays the viewer (click, watch to the end, close, skip, or let the countdown run out).
using System;

namespace ByteDance.Union
{
    public class LGMediationAdDTO
    {
        public string android_AdId, ios_AdId;
    }

    public class LGMediationRewardVideoAdDTO : LGMediationAdDTO
    {
        public int videoPlayOrientation;
    }

    public class LGMediationFullScreenVideoAdDTO : LGMediationRewardVideoAdDTO
    {
        public bool isExpressAd;
    }

    public class LGMediationSplashAdDTO : LGMediationAdDTO { }

    public class AbsMediationAdService
    {
        public const int NoAdId = 40006;

        public static event Action<int, string> Mediation_RewardVideoAd_OnError;
        public static event Action<AbsMediationRewardVideoAd> Mediation_RewardVideoAd_OnRewardVideoAdCached;
        public static event Action<int, string> Mediation_FullScreenVideoAd_OnError;
        public static event Action<AbsMediationFullScreenVideoAd> Mediation_FullScreenVideoAd_OnFullScreenVideoAdCached;
        public static event Action<int, string> Mediation_SplashAd_OnError;
        public static event Action<AbsMediationSplashAd> Mediation_SplashAd_OnSplashAdLoad;

        public void LoadRewardVideoAd(LGMediationRewardVideoAdDTO adDto)
        {
            Load(adDto, () => Mediation_RewardVideoAd_OnError, () => Mediation_RewardVideoAd_OnRewardVideoAdCached);
        }

        public void LoadFullScreenVideoAd(LGMediationFullScreenVideoAdDTO adDto)
        {
            Load(adDto, () => Mediation_FullScreenVideoAd_OnError, () => Mediation_FullScreenVideoAd_OnFullScreenVideoAdCached);
        }

        public void LoadSplashAd(LGMediationSplashAdDTO adDto)
        {
            Load(adDto, () => Mediation_SplashAd_OnError, () => Mediation_SplashAd_OnSplashAdLoad);
        }

        static void Load<T>(LGMediationAdDTO adDto, Func<Action<int, string>> onError, Func<Action<T>> onLoaded) where T : LGMediationAd, new()
        {
            UnityDispatcher.PostTask(() =>
            {
                if (string.IsNullOrEmpty(adDto.android_AdId))
                {
                    onError()?.Invoke(NoAdId, "ad id is empty");
                    return;
                }
                T ad = new T();
                ad.request = adDto;
                onLoaded()?.Invoke(ad);
            });
        }
    }

    public abstract class LGMediationAd
    {
        public static LGMediationAd OnScreen { get; private set; }

        public LGMediationAdDTO request;

        protected void Shown(Action shown)
        {
            OnScreen = this;
            shown?.Invoke();
        }

        protected void Ended(Action ended)
        {
            if (OnScreen == this) OnScreen = null;
            ended?.Invoke();
        }
    }

    public class AbsMediationRewardVideoAd : LGMediationAd
    {
        public static event Action MediationRewardVideoAd_OnRewardVideoAdShow_Interaction;
        public static event Action MediationRewardVideoAd_OnRewardVideoAdClick_Interaction;
        public static event Action MediationRewardVideoAd_OnRewardVerify_Interaction;
        public static event Action MediationRewardVideoAd_OnRewardVideoAdClosed_Interaction;

        public void showRewardVideoAd() { Shown(MediationRewardVideoAd_OnRewardVideoAdShow_Interaction); }
        public void Click() { MediationRewardVideoAd_OnRewardVideoAdClick_Interaction?.Invoke(); }
        public void WatchToEnd() { MediationRewardVideoAd_OnRewardVerify_Interaction?.Invoke(); }
        public void Close() { Ended(MediationRewardVideoAd_OnRewardVideoAdClosed_Interaction); }
    }

    public class AbsMediationFullScreenVideoAd : LGMediationAd
    {
        public static event Action MediationFullScreenVideoAd_OnFullVideoAdShow_Interaction;
        public static event Action MediationFullScreenVideoAd_OnFullVideoAdClick_Interaction;
        public static event Action MediationFullScreenVideoAd_OnFullVideoAdClosed_Interaction;

        public void showFullScreenVideoAd() { Shown(MediationFullScreenVideoAd_OnFullVideoAdShow_Interaction); }
        public void Click() { MediationFullScreenVideoAd_OnFullVideoAdClick_Interaction?.Invoke(); }
        public void Close() { Ended(MediationFullScreenVideoAd_OnFullVideoAdClosed_Interaction); }
    }

    public class AbsMediationSplashAd : LGMediationAd
    {
        public static event Action MediationSplashAd_OnSplashAdShow;
        public static event Action MediationSplashAd_OnSplashAdClick;
        public static event Action MediationSplashAd_OnSplashAdSkip;
        public static event Action MediationSplashAd_OnSplashAdTimeOver;
        public static event Action MediationSplashAd_OnSplashAdEnd;

        public void showSplashAd() { Shown(MediationSplashAd_OnSplashAdShow); }
        public void Click() { MediationSplashAd_OnSplashAdClick?.Invoke(); }

        public void Skip()
        {
            MediationSplashAd_OnSplashAdSkip?.Invoke();
            Ended(MediationSplashAd_OnSplashAdEnd);
        }

        public void TimeOver()
        {
            MediationSplashAd_OnSplashAdTimeOver?.Invoke();
            Ended(MediationSplashAd_OnSplashAdEnd);
        }
    }
}
