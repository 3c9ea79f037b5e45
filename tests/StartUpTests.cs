/*
 * Checks how the SdkHost component starts, initialises, logs and shuts down. Module flags are set
 * before the first frame: the first frame starts the SDK, the second finishes initialisation and
 * raises OnSdkInitFinished, and the third makes ads available. The tests also cover manual
 * initialisation when AutoInitSdk is off, a silenced log, and destruction, which must leave the
 * static calls answering "not available" and every static delegate field on the SDK service types
 * null.
 */
using System;
using System.IO;
using System.Reflection;
using ByteDance.Union;
using ByteDance.Union.LightGameSdkHelper;
using Xunit;

[Collection("Melravan SDK")]
public class StartUpTests : SdkHost
{
    [Fact]
    public void StartInitialisesTheSdkWithTheInspectorConfigThenEveryModule()
    {
        // Flags must be set before the first frame, because Start reads them.
        sdk.Account_Login = sdk.Account_RealName = sdk.Ads_Splash = sdk.Ads_RewardVideo = sdk.Ads_FullScreen = true;
        sdk.APMInsight_Android = true;
        Frames(1);
        // After one frame the SDK has started, but initialisation has not finished.
        Assert.Equal(0, initFinished);
        Frames(1);

        Assert.Equal(1, initFinished);
        Assert.Same(sdk, MelravanSdkUtils.Instance);
        // The app id comes from AppId_Android, which SdkHost sets to "560000".
        Assert.Equal("560000", LightGameSDK.Config.appId);
        Assert.Contains("android.permission.READ_PHONE_STATE", LightGameSDK.Permissions);
        Assert.True(ApmAgent.Started);
        Assert.True(MelravanSdkUtils.IsAccoutModuleAvailable());
        bool realNameAnswered = false;
        // With Account_RealName on, the real-name callback is invoked before RealNameCheck
        // returns.
        MelravanSdkUtils.RealNameCheck((ok, a, b) => realNameAnswered = true);
        Assert.True(realNameAnswered);
        // Ad availability needs the third frame.
        Frames(1);
        Assert.True(MelravanSdkUtils.IsRewardVideoAvailable());
        Assert.True(MelravanSdkUtils.IsShowFullScreenAdAvailable());
        Assert.True(MelravanSdkUtils.IsSplashAdAvailable());
    }

    [Fact]
    public void InitRunsOnceAndMakesOnlyTheEnabledModules()
    {
        // With auto-init off, three frames leave the SDK uninitialised.
        sdk.AutoInitSdk = false;
        sdk.Account_Login = true;
        Frames(3);
        Assert.False(sdk.IsInitialized);

        MelravanSdkUtils.Initialize("560001", "Other", "other", 1);
        // The second Initialize call must not initialise again: initFinished stays 1, and the app
        // id stays "560001" from the first call, not the inspector's "560000".
        MelravanSdkUtils.Initialize();
        Frames(3);

        Assert.Equal(1, initFinished);
        Assert.Equal("560001", LightGameSDK.Config.appId);
        Assert.True(MelravanSdkUtils.IsAccoutModuleAvailable());
        // Only Account_Login is on, so no ad module exists and the real-name callback is never
        // invoked.
        Assert.False(MelravanSdkUtils.IsRewardVideoAvailable() || MelravanSdkUtils.IsShowFullScreenAdAvailable() || MelravanSdkUtils.IsSplashAdAvailable());
        bool realNameAnswered = false;
        MelravanSdkUtils.RealNameCheck((ok, a, b) => realNameAnswered = true);
        Assert.False(realNameAnswered);
    }

    [Fact]
    public void LogPrintOffSilencesEveryModule()
    {
        sdk.Account_Login = sdk.Account_RealName = sdk.Ads_FullScreen = true;
        sdk.LogPrint = false;
        StringWriter console = new StringWriter();
        // Console output is captured so the log text can be checked, and restored in finally so
        // later tests write to the real output even if a frame throws.
        TextWriter standardOut = Console.Out;
        Console.SetOut(console);
        try
        {
            Frames(3);
            // The component is destroyed while output is still captured, so shutdown logging is
            // checked too.
            UnityEngine.Object.Destroy(gameObject);
        }
        finally
        {
            Console.SetOut(standardOut);
        }
        Assert.Contains("LightGameSdk init success", console.ToString());
        // With LogPrint off, the init success line still prints, but no line uses the "<color="
        // markup.
        Assert.DoesNotContain("<color=", console.ToString());
    }

    [Fact]
    public void DestroyEndsEveryModuleAndTheStaticCallsAnswerNotAvailable()
    {
        sdk.Account_Login = sdk.Account_RealName = sdk.Ads_Splash = sdk.Ads_RewardVideo = sdk.Ads_FullScreen = true;
        Frames(3);
        // A login and one frame put the account module into use before the destroy.
        MelravanSdkUtils.AccountLogin((ok, user) => { });
        Frames(1);

        // Destroying the host object must clear Instance and unsubscribe the modules, so every
        // availability check fails and GetUser returns null.
        UnityEngine.Object.Destroy(gameObject);

        Assert.Null(MelravanSdkUtils.Instance);
        Assert.False(MelravanSdkUtils.IsRewardVideoAvailable() || MelravanSdkUtils.IsShowFullScreenAdAvailable() || MelravanSdkUtils.IsSplashAdAvailable());
        Assert.False(MelravanSdkUtils.IsAccoutModuleAvailable());
        Assert.Null(MelravanSdkUtils.GetUser());
        foreach (Type type in new[] { typeof(LGAbsAccountService), typeof(AbsMediationAdService), typeof(AbsMediationRewardVideoAd), typeof(AbsMediationFullScreenVideoAd), typeof(AbsMediationSplashAd) })
        {
            foreach (FieldInfo sdkEvent in type.GetFields(BindingFlags.NonPublic | BindingFlags.Static))
            {
                // Any non-public static delegate field still set on these service types would mean
                // a handler survived the destroy.
                if (typeof(Delegate).IsAssignableFrom(sdkEvent.FieldType)) Assert.Null(sdkEvent.GetValue(null));
            }
        }
    }
}
