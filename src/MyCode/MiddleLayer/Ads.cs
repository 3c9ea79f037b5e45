/*
 * Ad managers share one load, show and close cycle defined in AdsBase. OnInit subscribes to the
 * SDK's static ad events and preloads an ad. A successful load stores the SDK ad object and marks
 * the manager available. A failed load drops the ad object and schedules another PreLoad. ShowAd
 * consumes that availability and stores the caller's callback. The close event clears the ad,
 * starts the next load and answers the callback once with (rewarded, clicked). Subclasses only
 * bind their own SDK events, build the load request with platform ad IDs and screen orientation,
 * and cast the stored object to show it. The full-screen and reward managers also report request
 * and load results to the analytics reporter.
 */
using System;
using ByteDance.Union;

namespace Melravan.SDK {
    public abstract class AdsBase : IMelravanSDKListener
    {
        /// <summary>
        /// Arguments are (isRewarded, isJumpLink). The callback is set by ShowAd and released by
        /// OnClose after one call.
        /// </summary>
        protected Action<bool, bool> callback;
        /// <summary>
        /// Set by OnClick; ShowAd and OnClose reset both this flag and isRewarded, so neither leaks
        /// into the next showing.
        /// </summary>
        protected bool isJumpLink = false;
        protected bool isRewarded = false;
        protected bool isAvailable = false;
        /// <summary>
        /// Counts consecutive load failures against retryCount and returns to 0 on a successful
        /// load.
        /// </summary>
        protected int curRetryCount = 0;
        /// <summary>
        /// The ad object delivered by the SDK on load. A non-null value means there is something to
        /// show, and ShowMediationAd casts it to the concrete ad type.
        /// </summary>
        protected object absMediation = null;
        protected abstract bool ShowMediationAd();
        protected string moduleName = "AdsBase";
        public AdsBase(string moduleName) {
            this.moduleName = moduleName;
        }
        public AdsBase() { }
        protected void Log(string format, params object[] args) {
            if (!MelravanSdkUtils.ShowLog) {
                return;
            }
            string msg = string.Format("AD({0}) : {1}", moduleName, format);
            UnityEngine.Debug.LogFormat(string.Format("<color={0}>{1}</color>", "#FF33FF", msg), args);
        }
        public virtual void OnInit() {
            Log("OnInit");
            RegisterEvents();
            PreLoad();
        }
        public virtual void OnDestroy() {
            Log("OnDestroy");
            UnRegisterEvents();
        }
        /// <summary>
        /// A retryCount of -1 means unlimited retries. retryTime is the delay handed to
        /// UnitThreadUtil.QueueOnMainThread before the next PreLoad.
        /// </summary>
        protected int retryCount = -1;
        protected float retryTime = 30;

        protected virtual void RegisterEvents() {
            Log("RegisterEvents");
        }
        protected virtual void UnRegisterEvents() {
            Log("UnRegisterEvents");
        }
        protected virtual void PreLoad() {
            Log("PreLoad");
        }
        protected virtual void OnLoadSuc(object absMediation) {
            this.curRetryCount = 0;
            this.isAvailable = true;
            this.absMediation = absMediation;
            Log("OnLoadSuc");
        }
        protected virtual void OnLoadFail(int code, string msg) {
            Log("OnLoadFail code = {0}, msg = {1}", code, msg);
            absMediation = null;
            // The || short-circuits, so with retryCount -1 the counter never grows. With
            // retryCount 3, failures push curRetryCount to 1, 2 and 3 and each retries, while the
            // fourth failure makes it 4 and stops retrying.
            if (retryCount == -1 || ++curRetryCount <= retryCount) {
                // PreLoad is virtual, so the retry runs the subclass's load request, not the base
                // logging.
                UnitThreadUtil.QueueOnMainThread(() => PreLoad(), retryTime);
            }
        }
        protected virtual void OnShow() {
            Log("OnShow");
        }
        protected virtual void OnShowFailed() {
            Log("OnShowFailed");
        }
        protected virtual void OnTimeOver() {
            Log("OnTimeOver");
        }
        protected virtual void OnSkip() {
            Log("OnSkip");
        }
        protected virtual void OnClick() {
            Log("OnClick");
            isJumpLink = true;
        }
        /// <summary>
        /// A hook that runs inside OnClose just before the callback, letting a subclass adjust
        /// isRewarded or isJumpLink that the caller will receive.
        /// </summary>
        protected virtual void OnPreClose() {

        }
        /// <summary>
        /// The order matters: the ad is dropped and the next load is started first, then the hook
        /// runs and the callback is invoked and cleared. Clearing the callback means a repeated
        /// close event does not answer the caller twice. The flags are reset last so the callback
        /// still sees this showing's values.
        /// </summary>
        protected virtual void OnClose() {
            Log("OnClose");
            absMediation = null;
            PreLoad();
            OnPreClose();
            if (callback != null) {
                callback(isRewarded, isJumpLink);
                callback = null;
            }
            isRewarded = false;
            isJumpLink = false;
        }
        protected virtual void OnRewardVerify() {
            Log("OnRewardVerify");
            isRewarded = true;
        }
        /// <summary>
        /// Availability is read and then cleared before showing, so the same loaded ad cannot be
        /// shown twice. When nothing is loaded or the show call fails, OnClose runs at once, so the
        /// callback fires synchronously and a new load starts.
        /// </summary>
        public void ShowAd(Action<bool,bool> callback) {
            Log("ShowAd");
            bool isAvailable = IsAvailable();
            this.isAvailable = false;
            this.isJumpLink = false;
            this.isRewarded = false;
            this.callback = callback;
            if (!isAvailable || !ShowMediationAd()) {
                OnClose();
            }
        }
        public virtual bool IsAvailable() {
            return isAvailable;
        }
    }

    public sealed class FullScreenAdManager : AdsBase
    {
        public FullScreenAdManager() {
            moduleName = "FullScreenAd";
        }
        public FullScreenAdManager(string moduleName) : base(moduleName) {

        }

        /// <summary>
        /// A static hook raised just before every full-screen load request, including retries.
        /// </summary>
        public static event Action Mediation_FullScreenVideoAd_OnRequest;

        protected override void RegisterEvents() {
            base.RegisterEvents();
            AbsMediationAdService.Mediation_FullScreenVideoAd_OnError += OnLoadFail;
            AbsMediationAdService.Mediation_FullScreenVideoAd_OnFullScreenVideoAdCached += OnLoadSuc;
            AbsMediationFullScreenVideoAd.MediationFullScreenVideoAd_OnFullVideoAdShow_Interaction += OnShow;
            AbsMediationFullScreenVideoAd.MediationFullScreenVideoAd_OnFullVideoAdClick_Interaction += OnClick;
            AbsMediationFullScreenVideoAd.MediationFullScreenVideoAd_OnFullVideoAdClosed_Interaction += OnClose;
        }
        protected override void UnRegisterEvents() {
            base.UnRegisterEvents();
            AbsMediationAdService.Mediation_FullScreenVideoAd_OnError -= OnLoadFail;
            AbsMediationAdService.Mediation_FullScreenVideoAd_OnFullScreenVideoAdCached -= OnLoadSuc;
            AbsMediationFullScreenVideoAd.MediationFullScreenVideoAd_OnFullVideoAdShow_Interaction -= OnShow;
            AbsMediationFullScreenVideoAd.MediationFullScreenVideoAd_OnFullVideoAdClick_Interaction -= OnClick;
            AbsMediationFullScreenVideoAd.MediationFullScreenVideoAd_OnFullVideoAdClosed_Interaction -= OnClose;
        }
        protected override void PreLoad() {
            base.PreLoad();
            // Skips the request while a loaded ad is still waiting to be shown.
            if (IsAvailable())
                return;
            if (Mediation_FullScreenVideoAd_OnRequest != null)
            {
                Mediation_FullScreenVideoAd_OnRequest();
            }
            LGMediationFullScreenVideoAdDTO adDto = new LGMediationFullScreenVideoAdDTO();
            adDto.android_AdId = MelravanSdkUtils.Instance.FullScreenGroupId_Android;
            adDto.ios_AdId = MelravanSdkUtils.Instance.FullScreenGroupId_IOS;
            // The SDK receives 1 for either portrait orientation and 2 for anything else, such as
            // landscape.
            if (UnityEngine.Screen.orientation == UnityEngine.ScreenOrientation.Portrait || UnityEngine.Screen.orientation == UnityEngine.ScreenOrientation.PortraitUpsideDown)
            {
                adDto.videoPlayOrientation = 1;
            }
            else
            {
                adDto.videoPlayOrientation = 2;
            }
            adDto.isExpressAd = true;
            // Reported with the full-screen type string, which the reporter pairs with
            // FullScreenGroupId. An unrecognised type string would produce no report.
            MelravanSdkUtilsReporterCommon.melravan_game_request("插屏视频");
            ByteDance.Union.LightGameSdkHelper.LightGameSDK.GetMediationAdService().LoadFullScreenVideoAd(adDto);
        }
        /// <summary>
        /// The full-screen ad subscribes to no reward-verify event. Marking the reward here means
        /// every close of this ad passes true as the callback's first argument.
        /// </summary>
        protected override void OnPreClose() {
            OnRewardVerify();
        }
        protected override bool ShowMediationAd() {
            if (this.absMediation != null)
            {
                (this.absMediation as AbsMediationFullScreenVideoAd).showFullScreenVideoAd();
                return true;
            }
            return false;
        }

        /// <summary>
        /// A load failure is reported as an ad result carrying the SDK error code as ad_code, which
        /// the reporter marks as failed. A load success passes "2000", which the reporter marks as
        /// succeeded.
        /// </summary>
        protected override void OnLoadFail(int code, string msg)
        {
            MelravanSdkUtilsReporterCommon.melravan_game_send("插屏视频", code.ToString());
            base.OnLoadFail(code, msg);
        }
        protected override void OnLoadSuc(object absMediation)
        {
            MelravanSdkUtilsReporterCommon.melravan_game_send("插屏视频","2000");
            base.OnLoadSuc(absMediation);
        }
    }

    public sealed class RewardVideoAdManager : AdsBase
    {
        public RewardVideoAdManager(string moduleName) : base(moduleName) {

        }

        /// <summary>
        /// Unlike the full-screen ad, reward is granted only by the reward-verify event. The
        /// callback reports true only when that event arrives before the close event.
        /// </summary>
        protected override void RegisterEvents() {
            base.RegisterEvents();
            AbsMediationAdService.Mediation_RewardVideoAd_OnError += OnLoadFail;
            AbsMediationAdService.Mediation_RewardVideoAd_OnRewardVideoAdCached += OnLoadSuc;
            AbsMediationRewardVideoAd.MediationRewardVideoAd_OnRewardVideoAdShow_Interaction += OnShow;
            AbsMediationRewardVideoAd.MediationRewardVideoAd_OnRewardVideoAdClick_Interaction += OnClick;
            AbsMediationRewardVideoAd.MediationRewardVideoAd_OnRewardVerify_Interaction += OnRewardVerify;
            AbsMediationRewardVideoAd.MediationRewardVideoAd_OnRewardVideoAdClosed_Interaction += OnClose;
        }
        protected override void UnRegisterEvents() {
            base.UnRegisterEvents();
            AbsMediationAdService.Mediation_RewardVideoAd_OnError -= OnLoadFail;
            AbsMediationAdService.Mediation_RewardVideoAd_OnRewardVideoAdCached -= OnLoadSuc;
            AbsMediationRewardVideoAd.MediationRewardVideoAd_OnRewardVideoAdShow_Interaction -= OnShow;
            AbsMediationRewardVideoAd.MediationRewardVideoAd_OnRewardVideoAdClick_Interaction -= OnClick;
            AbsMediationRewardVideoAd.MediationRewardVideoAd_OnRewardVerify_Interaction -= OnRewardVerify;
            AbsMediationRewardVideoAd.MediationRewardVideoAd_OnRewardVideoAdClosed_Interaction -= OnClose;
        }
        protected override void PreLoad() {
            base.PreLoad();
            if (IsAvailable())
                return;
            LGMediationRewardVideoAdDTO adDto = new LGMediationRewardVideoAdDTO();
            adDto.android_AdId = MelravanSdkUtils.Instance.RewardGroupId_Android;
            adDto.ios_AdId = MelravanSdkUtils.Instance.RewardGroupId_IOS;
            UnityEngine.ScreenOrientation orientation = UnityEngine.Screen.orientation;
            // Same orientation rule as the full-screen ad: 1 for portrait or upside-down,
            // otherwise 2.
            adDto.videoPlayOrientation = orientation == UnityEngine.ScreenOrientation.Portrait || orientation == UnityEngine.ScreenOrientation.PortraitUpsideDown ? 1 : 2;
            MelravanSdkUtilsReporterCommon.melravan_game_request("激励视频");
            ByteDance.Union.LightGameSdkHelper.LightGameSDK.GetMediationAdService().LoadRewardVideoAd(adDto);
        }
        protected override bool ShowMediationAd() {
            if (this.absMediation != null)
            {
                (this.absMediation as AbsMediationRewardVideoAd).showRewardVideoAd();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Load results are reported with the reward type string and paired with RewardGroupId. The
        /// SDK error code becomes ad_code, and "2000" marks a successful load.
        /// </summary>
        protected override void OnLoadFail(int code, string msg)
        {
            MelravanSdkUtilsReporterCommon.melravan_game_send("激励视频", code.ToString());
            base.OnLoadFail(code, msg);
        }
        protected override void OnLoadSuc(object absMediation)
        {
            MelravanSdkUtilsReporterCommon.melravan_game_send("激励视频", "2000");
            base.OnLoadSuc(absMediation);
        }
    }

    /// <summary>
    /// Splash ads report nothing to analytics. Skip and time-over events are only logged, and the
    /// end event drives OnClose and the callback.
    /// </summary>
    public sealed class SplashAdManager : AdsBase
    {
        public SplashAdManager(string moduleName) : base(moduleName) {

        }

        protected override void RegisterEvents() {
            base.RegisterEvents();
            AbsMediationAdService.Mediation_SplashAd_OnError += OnLoadFail;
            AbsMediationAdService.Mediation_SplashAd_OnSplashAdLoad += OnLoadSuc;
            AbsMediationSplashAd.MediationSplashAd_OnSplashAdShow += OnShow;
            AbsMediationSplashAd.MediationSplashAd_OnSplashAdClick += OnClick;
            AbsMediationSplashAd.MediationSplashAd_OnSplashAdSkip += OnSkip;
            AbsMediationSplashAd.MediationSplashAd_OnSplashAdTimeOver += OnTimeOver;
            AbsMediationSplashAd.MediationSplashAd_OnSplashAdEnd += OnClose;
        }
        protected override void UnRegisterEvents() {
            base.UnRegisterEvents();
            AbsMediationAdService.Mediation_SplashAd_OnError -= OnLoadFail;
            AbsMediationAdService.Mediation_SplashAd_OnSplashAdLoad -= OnLoadSuc;
            AbsMediationSplashAd.MediationSplashAd_OnSplashAdShow -= OnShow;
            AbsMediationSplashAd.MediationSplashAd_OnSplashAdClick -= OnClick;
            AbsMediationSplashAd.MediationSplashAd_OnSplashAdSkip -= OnSkip;
            AbsMediationSplashAd.MediationSplashAd_OnSplashAdTimeOver -= OnTimeOver;
            AbsMediationSplashAd.MediationSplashAd_OnSplashAdEnd -= OnClose;
        }
        protected override void PreLoad() {
            base.PreLoad();
            if (IsAvailable())
                return;
            LGMediationSplashAdDTO adDto = new LGMediationSplashAdDTO();
            adDto.android_AdId = MelravanSdkUtils.Instance.SplashAdGroupId_Android;
            adDto.ios_AdId = MelravanSdkUtils.Instance.SplashAdGroupId_IOS;
            // Unlike the video ads, the splash request sets only the platform ad IDs, with no
            // orientation or express flag.
            ByteDance.Union.LightGameSdkHelper.LightGameSDK.GetMediationAdService().LoadSplashAd(adDto);
        }
        protected override bool ShowMediationAd() {
            if (this.absMediation != null)
            {
                (this.absMediation as AbsMediationSplashAd).showSplashAd();
                return true;
            }
            return false;
        }
    }
}
