/*
 * Configures and starts a light game SDK from values set on a Unity component, and exposes its
 * features through static methods. Awake stores the component as the shared static instance and
 * keeps it across scene loads. Start then calls Init when AutoInitSdk is on; otherwise a caller
 * uses Initialize. Init registers one feature module per enabled flag, then LGSdkInit builds the
 * SDK config, attaches its callbacks and starts the SDK. On success, SdkInitCallback calls
 * OnSdkInitFinish, which runs each module's OnInit and raises OnSdkInitFinished, while the static
 * ad, account and real-name methods fetch modules through the instance.
 */
using System;
using System.Collections.Generic;
using Melravan.SDK;
using UnityEngine;

public class MelravanSdkUtils: MonoBehaviour
{
    /// <summary>
    /// The parameterless Init passes AppId_Android, AppName_Android, AppChannel_Android and
    /// LoginMode_Android to the SDK. CompanyName, CompanyAddress and the two privacy dates go into
    /// every config build, whichever Init overload is used.
    /// </summary>
    public string AppId_Android = "";
    public string AppId_IOS = "";
    public string CompanyName = "";
    public string CompanyAddress = "";
    public string PrivacyTime_UpdateDate = "";
    public string PrivacyTime_ValidDate = "";
    public string AppName_Android = "";
    public string AppName_IOS = "";
    public string AppChannel_Android = "";
    public string AppChannel_IOS = "";
    /// <summary>
    /// Passed straight to the config builder's Debug setting; it is separate from LogPrint, which
    /// only gates this class's own Log output.
    /// </summary>
    public bool SdkDebug = false;

    public string Adn_Applovin = "";
    public bool Adn_Admob = false;
    public string Adn_AdmobId_Android = "";
    public string Adn_AdmobId_IOS = "";
    public bool Adn_BaiduMobAdSDK = false;
    public bool Adn_GDTMobSDK = false;
    public bool Adn_KSAdSDK = false;
    public bool Adn_MintegralAdSDK = false;
    public bool Adn_SigmobAd = false;
    public bool Adn_UnityAds = false;

    public bool Push_Android = false;
    public bool Push_IOS = false;
    public string Push_Android_Huawei_AppId = "";
    public string Push_Android_Huawei_AppKey = "";
    public string Push_Android_Umeng_AppKey = "";
    public string Push_Android_Umeng_MessageSecret = "";
    public string Push_Android_Xiaomi_AppId = "";
    public string Push_Android_Xiaomi_AppKey = "";
    public string Push_Android_Meizu_AppId = "";
    public string Push_Android_Meizu_AppKey = "";
    public string Push_Android_Oppo_AppKey = "";
    public string Push_Android_Oppo_AppSecret = "";
    public string Push_Android_Vivo_AppId = "";
    public string Push_Android_Vivo_AppKey = "";

    /// <summary>
    /// Only the three Android id and secret pairs are handed to the one-key login config in
    /// LGSdkInit.
    /// </summary>
    public string CMCC_AppId_Android = "";
    public string CMCC_AppSecret_Android = "";
    public string CMCC_AppId_IOS = "";
    public string CMCC_AppSecret_IOS = "";
    public string CUCC_AppId_Android = "";
    public string CUCC_AppSecret_Android = "";
    public string CUCC_AppId_IOS = "";
    public string CUCC_AppSecret_IOS = "";
    public string CTCC_AppId_Android = "";
    public string CTCC_AppSecret_Android = "";
    public string CTCC_AppSecret_IOS = "";
    public string CTCC_AppId_IOS = "";

    public string DeepId_Android = "";
    public string DeepId_IOS = "";
    public string Deep_Android_UrlSchemes = "";
    public string Deep_IOS_UrlSchemes = "";

    /// <summary>
    /// The static RewardGroupId and FullScreenGroupId properties return the Android values of
    /// these, or an empty string when no instance exists.
    /// </summary>
    public string RewardGroupId_Android = "";
    public string RewardGroupId_IOS = "";
    public string FullScreenGroupId_Android = "";
    public string FullScreenGroupId_IOS = "";
    public string SplashAdGroupId_Android = "";
    public string SplashAdGroupId_IOS = "";

    public string PlatformAppId_IOS = "";
    public string Douyin_IOS_UrlSchemes = "";
    public string Toutiao_IOS_UrlSchemes = "";

    public bool IAP_Enable = true;

    /// <summary>
    /// Read through ShowLog, so Log prints nothing before Awake has set the instance or after
    /// OnDestroy has cleared it.
    /// </summary>
    public bool LogPrint = true;

    public bool APMInsight_IOS = false;
    public bool APMInsight_Android = false;
    /// <summary>
    /// These flags, together with Account_Login and Account_RealName, decide which modules Init
    /// registers; a module left out makes its static methods return their fallback result.
    /// </summary>
    public bool Ads_Splash = false;
    public bool Ads_RewardVideo = false;
    public bool Ads_FullScreen = false;
    public bool Account_Login = false;
    public string Android_OE_Login_PlatformId = "";
    public string LoginFBId_OE_Android = "";
    public string LoginFBId_OE_IOS = "";
    public string LoginFB_AppKey_OE_IOS = "";
    public string LoginFB_AppSecret_OE_IOS = "";
    public string Login_Apple_AppId_OE_IOS = "";
    public string Login_Apple_AppKey_OE_IOS = "";
    public string Android_OE_IAP_SecretKey = "";
    /// <summary>
    /// Inverted when passed to the builder: true here means ShowDefaultLogo(false).
    /// </summary>
    public bool HideLoginLogo = false;
    /// <summary>
    /// Cast directly to the SDK's LoginMode enum, so any int is accepted without a range check.
    /// </summary>
    public int LoginMode_Android = 1;
    public int LoginMode_IOS = 1;
    public bool Account_RealName = false;
    /// <summary>
    /// Static, so it can be set before any instance exists. When true, IsRewardVideoAvailable
    /// returns true and ShowRewardVideo calls back with (true, false) without showing an ad, while
    /// IsShowFullScreenAdAvailable returns false.
    /// </summary>
    public static bool NoAdsTest = false;
    public bool AdsFloatBall = false;
    public bool AutoInitSdk = true;

    /// <summary>
    /// Wraps the format text in a rich-text color tag first and then applies args, so placeholders
    /// survive the wrapping. For example, Log("x {0}", 5) prints x 5 in color.
    /// </summary>
    protected void Log(string format, params object[] args)
    {
        if(!ShowLog) return;
        Debug.LogFormat(string.Format("<color={0}>{1}</color>", "#FF33FF", format), args);
    }

    /// <summary>
    /// The events are static, so subscribers stay attached even when the component is destroyed and
    /// recreated.
    /// </summary>
    public static event System.Action OnSdkInitFinished;
    public static event System.Action<string> OnSdkPush;
    public static event System.Action<string> OnSdkAntiAddiction;
    private static MelravanSdkUtils _instance;

    /// <summary>
    /// Logs the clicked notification's fields and then asks the push service to start the launch
    /// activity.
    /// </summary>
    private void NotificationClickCallback(ByteDance.Union.NotifyClickCallbackEntity obj)
    {
        ByteDance.Union.Log.D("LG_Push-onNotificationClick : from = " + obj.from + "--title = "
                            + obj.title + "--text = " + obj.text + "--imgUrl = " + obj.imgUrl + "--uri = "
                            + obj.openUrl + " --msgId = " + obj.msgId);
        ByteDance.Union.LightGameSdkHelper.LightGameSDK.GetPushService().Android_StartLaunchActivity();
    }
    
    /// <summary>
    /// The log text and the OnSdkPush call are posted through UnityDispatcher rather than run
    /// inside the SDK callback. Subscribers receive the same formatted string that is logged.
    /// </summary>
    private void PushMessageArriveCallback(ByteDance.Union.PushArriveCallbackEntity obj)
    {
        ByteDance.Union.UnityDispatcher.PostTask(() =>
        {
            var str = "LG_Push-PushMessageArriveCallback : from = " + obj.from + "--title = "
                            + obj.title + "--text = " + obj.text + "--imgUrl = " + obj.imgUrl + "--openUrl = "
                            + obj.openUrl + "--msgId = " + obj.msgId;
            ByteDance.Union.Log.D(str);
            if (OnSdkPush != null)
            {
                OnSdkPush(str);
            }
        });
    }

    /// <summary>
    /// Builds and starts the SDK, then wires callbacks in this order. Global anti-addiction,
    /// real-name and privacy callbacks come first, then the init callback, and then the two push
    /// handlers. InitAndroidCallbackFinish is called only after both push handlers are attached.
    /// </summary>
    private void LGSdkInit(string appID, string appName, string appChannel, int loginMode)
    {
        Debug.Log("---------------LGSdkInit---------------");

        ByteDance.Union.LightGameSdkHelper.LightGameSDK.Init(new ByteDance.Union.LightGameConfig.Builder()
            .AppID(appID)
            .AppName(appName)
            .AppCompanyName(CompanyName)
            .AppPrivacyTime(new ByteDance.Union.PrivacyTime(PrivacyTime_UpdateDate), new ByteDance.Union.PrivacyTime(PrivacyTime_ValidDate))
            .AppCompanyRegisterAddress(CompanyAddress)
            .Channel(appChannel)
            .Debug(SdkDebug)
            .LoginMode((ByteDance.Union.LightGameConfig.LoginMode)loginMode)
            .OneKeyLogin(new ByteDance.Union.LGOneKeyLoginConfig()
                        .setCMSetting(CMCC_AppId_Android, CMCC_AppSecret_Android)
                        .setCUSetting(CUCC_AppId_Android, CUCC_AppSecret_Android)
                        .setCTSetting(CTCC_AppId_Android, CTCC_AppSecret_Android))
            .EnableFloatBall(AdsFloatBall)
            .ShowDefaultLogo(!HideLoginLogo)
            .RequestNickSystem(false)
            .Build());
        ByteDance.Union.LightGameSdkHelper.LightGameSDK.SetAntiAddictionGlobalCallback(new LGAntiAddiGlobalCallback());//进入游戏前的初始化防沉迷回调
        // The success and failure handlers here are empty lambdas, so the real-name result is not
        // forwarded anywhere by this class.
        ByteDance.Union.LightGameSdkHelper.LightGameSDK.SetGlobalRealNameAuthCallback((isRealNameValid, isAdult) => {//进入游戏前的初始化实名认证回调
        },((code, message) =>
        {

        }));
        ByteDance.Union.LightGameSdkHelper.LightGameSDK.SetPrivacyPolicyCallback(new LGPrivacyPolicyCallback());

        ByteDance.Union.LightGameSdkHelper.LightGameSDK.AddSdkInitCallback(new SdkInitCallback());

        ByteDance.Union.LightGameSdkHelper.LightGameSDK.GetPushService().Android_EnableRedBadgeWithDefaultStrategy(false);

        // Static events: each call to LGSdkInit adds another subscription. The IsInitialized guard
        // in Init limits this to one per component.
        ByteDance.Union.AbsPushService.Android_Notification_Click_Callback +=
            NotificationClickCallback;

        ByteDance.Union.AbsPushService.Android_Push_Message_Arrive_Callback +=
            PushMessageArriveCallback;

        ByteDance.Union.LightGameSdkHelper.LightGameSDK.GetPushService().InitAndroidCallbackFinish();

        // The APM agent starts only when APMInsight_Android is set.
        if(APMInsight_Android)
        {
            ApmAgent.Init();
        }
    }

    /// <summary>
    /// The most recently awakened component becomes the static instance that every static method
    /// reads.
    /// </summary>
    private void Awake()
    {
        _instance = this;
        // When the component sits under a parent, the parent is kept across scene loads, which
        // keeps this object alive as its child.
        Transform p = transform.parent;
        if (p != null)
        {
            DontDestroyOnLoad(p);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
        // Empty tasks are posted to both dispatch helpers, so their first use happens here in
        // Awake rather than later from an SDK callback.
        ByteDance.Union.UnitThreadUtil.QueueOnMainThread(() => {});
        ByteDance.Union.UnityDispatcher.PostTask(() => {});
    }

    void Start()
    {
        if(AutoInitSdk)
        {
            Init();
        }
    }
    
    /// <summary>
    /// Reached from SdkInitCallback once the SDK reports success. Modules run OnInit before
    /// OnSdkInitFinished subscribers are notified, so subscribers see initialized modules.
    /// </summary>
    public void OnSdkInitFinish()
    {
        Log("MelravanSdk OnSdkInitFinish");

        foreach (var module in modules.Values)
        {
            module.OnInit();
        }
        if (OnSdkInitFinished != null)
        {
            OnSdkInitFinished();
        }
    }

    /// <summary>
    /// Gives each module its OnDestroy call, then empties the dictionary and clears the instance.
    /// After that, every static lookup returns its fallback.
    /// </summary>
    void OnDestroy()
    {
        foreach (var module in modules.Values)
        {
            module.OnDestroy();
        }

        modules.Clear();
        _instance = null;
    }

    /// <summary>
    /// Filled once by Init, keyed by module kind. Init registers only Login, RealName, SplashAD,
    /// RewardVideo and FullScreenAd, so IAP and ScreenRecord lookups return null here.
    /// </summary>
    private Dictionary<SDKModule, IMelravanSDKListener> modules = new Dictionary<SDKModule, IMelravanSDKListener>();

    public enum SDKModule
    {
        RewardVideo = 0,
        FullScreenAd = 1,
        SplashAD = 2,
        Login = 3,
        IAP = 4,
        RealName = 5,
        ScreenRecord = 6
    }

    public bool IsInitialized { get; private set; }
    public static string RewardGroupId
    {
        get { return _instance == null ? "" : _instance.RewardGroupId_Android; }
    }
    public static string FullScreenGroupId
    {
        get { return _instance ==null ? "" : _instance.FullScreenGroupId_Android; }
    }

    public static bool ShowLog
    {
        get { return _instance != null && _instance.LogPrint; }
    }

    enum ScreenType
    {
        V,
        H
    }

    /// <summary>
    /// Does nothing if no component has run Awake yet, or after the instance has been destroyed.
    /// </summary>
    public static void Initialize()
    {
        if (_instance != null)
        {
            _instance.Init();
        }
    }

    /// <summary>
    /// Lets a caller supply the app id, name, channel and login mode instead of the Android
    /// inspector values. It is still a no-op once initialized.
    /// </summary>
    public static void Initialize(string appId, string appName, string appChannel, int loginMode)
    {
        if (_instance != null)
        {
            _instance.Init(appId, appName, appChannel, loginMode);
        }
    }

    /// <summary>
    /// Calls OnInit on a single registered module; an unregistered kind is ignored.
    /// </summary>
    public static void InitModule(SDKModule type)
    {
        var module = GetModule(type);
        if (module != null)
        {
            module.OnInit();
        }
    }

    private void Init(string appId, string appName, string appChannel, int loginMode)
    {
        // The guard makes repeated Init calls harmless. Without it, the dictionary Add calls below
        // would throw on keys that already exist.
        if(IsInitialized) return;

        Log("MelravanSdk初始化 AppId = {0}, AppName = {1}, AppChannel = {2}, LoginMode = {3}", appId, appName, appChannel, loginMode);

        if (Account_Login)
        {
            modules.Add(SDKModule.Login, new AccountManager("Account"));
        }

        if(Account_RealName)
        {
            modules.Add(SDKModule.RealName, new RealNameManager());
        }
        
        if (Ads_Splash)
        {
            modules.Add(SDKModule.SplashAD, new SplashAdManager("SplashAD"));
        }
        if (Ads_RewardVideo)
        {
            modules.Add(SDKModule.RewardVideo, new RewardVideoAdManager("RewardVideo"));
        }
        if (Ads_FullScreen)
        {
            modules.Add(SDKModule.FullScreenAd, new FullScreenAdManager("FullScreenAd"));
        }

        // Set before the SDK starts, so even a call made during LGSdkInit returns early at the
        // guard.
        IsInitialized = true;

        LGSdkInit(appId, appName, appChannel, loginMode);
    }

    private void Init()
    {
        Init(AppId_Android, AppName_Android, AppChannel_Android, LoginMode_Android);
    }

    /// <summary>
    /// A plain cast: a null module stays null, and a module whose class does not match T throws
    /// InvalidCastException.
    /// </summary>
    private static T GetModule<T>(SDKModule type)
    {
        return (T)GetModule(type);
    }

    private static IMelravanSDKListener GetModule(SDKModule type)
    {
        if (_instance != null)
        {
            IMelravanSDKListener module;
            if (_instance.modules.TryGetValue(type, out module))
            { return module; }
        }
        return null;
    }

    public static bool IsRewardVideoAvailable()
    {
        if (NoAdsTest)
        {
            return true;
        }
        var module = GetModule<AdsBase>(SDKModule.RewardVideo);
        if (module == null)
        {
            return false;
        }
        return module.IsAvailable();
    }

    /// <summary>
    /// With no reward video module and NoAdsTest off, the callback is never called.
    /// </summary>
    public static void ShowRewardVideo(Action<bool, bool> callback)
    {
        if (NoAdsTest)
        {
            callback(true, false);
            return;
        }
        var module = GetModule<AdsBase>(SDKModule.RewardVideo);
        if (module != null)
        {
            module.ShowAd(callback);
        }
    }

    public static bool IsSplashAdAvailable()
    {
        var module = GetModule<AdsBase>(SDKModule.SplashAD);
        if (module == null)
        {
            return false;
        }
        return module.IsAvailable();
    }

    public static void ShowSplashAd()
    {
        var module = GetModule<SplashAdManager>(SDKModule.SplashAD);
        if (module != null)
        {
            module.ShowAd(null);
        }
    }

    /// <summary>
    /// The NoAdsTest check here answers false, the opposite of the reward video check.
    /// </summary>
    public static bool IsShowFullScreenAdAvailable()
    {
        if (NoAdsTest)
        {
            return false;
        }
        var module = GetModule<AdsBase>(SDKModule.FullScreenAd);
        if (module == null)
        {
            return false;
        }
        return module.IsAvailable();
    }

    /// <summary>
    /// Adapts the module's two-value callback to a single value, forwarding only the second
    /// argument, isJumpLink. A null callback is allowed.
    /// </summary>
    public static void ShowFullScreenAd(Action<bool> callback)
    {
        var module = GetModule<FullScreenAdManager>(SDKModule.FullScreenAd);
        if (module != null)
        {
            module.ShowAd((isRewarded, isJumpLink) =>
            {
                if (callback != null)
                { callback(isJumpLink); }
            });
        }
    }

    public static bool IsAccoutModuleAvailable()
    {
        var module = GetModule<AccountManager>(SDKModule.Login);

        if (module == null)
        {
            return false;
        }

        return module.IsAvailable();
    }

    public static void AccountLogin(Action<bool, object> callback)
    {
        var module = GetModule<AccountManager>(SDKModule.Login);
        if (module != null)
        {
            module.OnLogin(callback);
        }
    }

    public static void AccountSwitch(Action<bool, object> callback)
    {
        var module = GetModule<AccountManager>(SDKModule.Login);
        if (module != null)
        {
            module.OnSwitchAccount(callback);
        }
    }

    public static void AccountBind(Action<bool, object> callback)
    {
        var module = GetModule<AccountManager>(SDKModule.Login);
        if (module != null)
        {
            module.OnBindAccount(callback);
        }
    }

    /// <summary>
    /// With no login module, the user counts as a visitor.
    /// </summary>
    public static bool IsVisitor()
    {
        var module = GetModule<AccountManager>(SDKModule.Login);
        if (module == null)
        {
            return true;
        }

        return module.IsVisitor();
    }

    /// <summary>
    /// Returns null when the login module is not registered.
    /// </summary>
    public static ByteDance.Union.LGUser GetUser()
    {
        var module = GetModule<AccountManager>(SDKModule.Login);
        if (module == null)
        {
            return null;
        }

        return module.GetUser();
    }

    public static void RealNameVerified(Action<bool, object> callback)
    {
        var module = GetModule<RealNameManager>(SDKModule.RealName);
        if (module != null)
        {
            module.OnRealNameVerified(callback);
        }
    }
    
    public static void RealNameCheck(Action<bool, object, object> callback)
    {
        var module = GetModule<RealNameManager>(SDKModule.RealName);
        if (module != null)
        {
            module.OnRealNameCheck(callback);
        }
    }

    /// <summary>
    /// An empty event name is dropped. An empty or null paramJson is sent as an empty JSON object.
    /// </summary>
    public static void Report(string eventName, string paramJson = "")
    {
        if(string.IsNullOrEmpty(eventName)) return;
        ByteDance.Union.LGLogManager.OnEventV3(eventName, string.IsNullOrEmpty(paramJson) ? "{}" : paramJson);
    }

    /// <summary>
    /// OnInitSuccess is the path that reaches OnSdkInitFinish. It is posted through UnityDispatcher
    /// and reads the static Instance at the time the task runs.
    /// </summary>
    public sealed class SdkInitCallback : ByteDance.Union.ILGSdkInitCallback
    {
        public void OnInitSuccess()
        {
            ByteDance.Union.UnityDispatcher.PostTask(() => 
            {
                Debug.Log("LightGameSdk init success");
                MelravanSdkUtils.Instance.OnSdkInitFinish();
            });
        }

        public void OniOSSdkInitSuccess(string deviceID, string installID, string ssID, string userUniqueID)
        {

            ByteDance.Union.UnityDispatcher.PostTask(() =>
            {
                Debug.Log("LightGameSdk init success");
            });
        }
    }

    /// <summary>
    /// Turns the SDK's anti-addiction result into a text line holding the exit flag, error number
    /// and message. That line is logged and passed to OnSdkAntiAddiction subscribers.
    /// </summary>
    private sealed class LGAntiAddiGlobalCallback : ByteDance.Union.ILGAntiAddictionGlobalCallback
    {
        public void onTriggerAntiAddiction(ByteDance.Union.LGAntiAddictionGlobalResult result)
        {
            ByteDance.Union.UnityDispatcher.PostTask(() =>
            {
                var str = "是否关闭应用：" + result.ExitApp.ToString()
                    + "-- errno : " + result.Errno + "-- errorMsg : " + result.ErrMsg;
                ByteDance.Union.Log.D(str);
                if (MelravanSdkUtils.OnSdkAntiAddiction != null)
                {
                    MelravanSdkUtils.OnSdkAntiAddiction(str);
                }
            });
        }
    }

    private sealed class LGPrivacyPolicyCallback : ByteDance.Union.ILGPrivacyPolicyCallback
    {
        /// <summary>
        /// Returns the five Android permission names the SDK receives once the user agrees to the
        /// privacy policy.
        /// </summary>
        public string[] onUserAgree()
        {
            return new string[] { "android.permission.READ_PHONE_STATE",
                "android.permission.WRITE_EXTERNAL_STORAGE",
                "android.permission.READ_EXTERNAL_STORAGE",
                "android.permission.ACCESS_COARSE_LOCATION",
                "android.permission.ACCESS_FINE_LOCATION"};
        }
    }

    /// <summary>
    /// Null before any Awake and after OnDestroy, so code reading it must check for null.
    /// </summary>
    public static MelravanSdkUtils Instance
    {
        get
        {
            return _instance;
        }
    }
}
