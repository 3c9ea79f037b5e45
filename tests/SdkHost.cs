using System;
using ByteDance.Union;
using UnityEngine;

// Hosts MelravanSdkUtils on a GameObject as the example does, and destroys it after each test.
public abstract class SdkHost : IDisposable
{
    protected readonly GameObject gameObject = new GameObject("MelravanSdk");
    protected readonly MelravanSdkUtils sdk;
    protected int initFinished;

    protected SdkHost()
    {
        // Sent is static and outlives each host, so it is emptied before this test's SDK starts.
        LGLogManager.Sent.Clear();
        // Subscribed before AddComponent so the count cannot miss this host's init.
        MelravanSdkUtils.OnSdkInitFinished += InitFinished;
        sdk = gameObject.AddComponent<MelravanSdkUtils>();
        sdk.AppId_Android = "560000";
        sdk.RewardGroupId_Android = "reward-group";
        sdk.FullScreenGroupId_Android = "fullscreen-group";
        sdk.SplashAdGroupId_Android = "splash-group";
    }

    void InitFinished()
    {
        initFinished++;
    }

    // Frames after the host's set-up: the first starts the SDK, the second runs the modules' OnInit, the third brings their ads.
    protected static void Frames(int count, float seconds = 1f / 60)
    {
        for (int i = 0; i < count; i++) Engine.Frame(seconds);
    }

    public void Dispose()
    {
        // The event and flags are static; resetting them keeps later tests from counting or
        // inheriting this one's state.
        MelravanSdkUtils.OnSdkInitFinished -= InitFinished;
        UnityEngine.Object.Destroy(gameObject);
        MelravanSdkUtils.NoAdsTest = false;
        Screen.orientation = ScreenOrientation.Portrait;
    }
}
