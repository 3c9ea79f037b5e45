// Plays Unity's part for the start: the SDK's GameObject, its Inspector fields, Awake and Start, frames, Destroy.
using System;
using UnityEngine;

/// <summary>
/// Attaches the SDK component to a new GameObject and fills in its Android settings and feature
/// switches. It then steps frames until the init-finished event fires, prints whether each module
/// is available, destroys the object, and returns 0 only if init finished.
/// </summary>
public static class Program
{
    public static int Main()
    {
        bool initFinished = false;
        MelravanSdkUtils.OnSdkInitFinished += () => initFinished = true;

        GameObject gameObject = new GameObject("MelravanSdk");
        MelravanSdkUtils sdk = gameObject.AddComponent<MelravanSdkUtils>();
        // AddComponent has already run Awake, so these values are first seen by Start, which the
        // first Frame runs.
        sdk.AppId_Android = "560000";
        sdk.AppName_Android = "Melravan Demo";
        sdk.AppChannel_Android = "melravan";
        sdk.RewardGroupId_Android = "reward-group";
        sdk.FullScreenGroupId_Android = "fullscreen-group";
        sdk.SplashAdGroupId_Android = "splash-group";
        sdk.Account_Login = true;
        sdk.Account_RealName = true;
        sdk.Ads_Splash = true;
        sdk.Ads_RewardVideo = true;
        sdk.Ads_FullScreen = true;

        // The cap is 600 frames at the default 1/60 second, ten seconds of game time. The loop
        // stops as soon as the flag is set.
        for (int frame = 0; frame < 600 && !initFinished; frame++) Engine.Frame();
        // Runs each live behaviour's Update once more, even after the loop ends early.
        Engine.Frame();
        Console.WriteLine("init finished: {0}", initFinished);
        Console.WriteLine("account: {0}, reward video: {1}, full-screen: {2}, splash: {3}",
            MelravanSdkUtils.IsAccoutModuleAvailable(), MelravanSdkUtils.IsRewardVideoAvailable(),
            MelravanSdkUtils.IsShowFullScreenAdAvailable(), MelravanSdkUtils.IsSplashAdAvailable());

        UnityEngine.Object.Destroy(gameObject);
        return initFinished ? 0 : 1;
    }
}
