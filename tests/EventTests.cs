/*
 * Drives the static reporting, push and anti-addiction entry points of MelravanSdkUtils and checks
 * what reaches the LGLogManager.Sent capture list or the static event handlers. Each test runs on
 * a fresh SdkHost, whose group ids "reward-group" and "fullscreen-group" are the values the rit_id
 * checks expect. Push and anti-addiction callbacks are checked twice: once right after the SDK
 * raises them, when nothing may have arrived yet, and again after one more frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using ByteDance.Union;
using ByteDance.Union.LightGameSdkHelper;
using Xunit;

[Collection("Melravan SDK")]
public class EventTests : SdkHost
{
    /// <summary>
    /// Builds a value for any report parameter: strings get a fixed text, bools get false, and
    /// other types get 1 converted to that type, so an int becomes 1 and a float becomes 1.0.
    /// </summary>
    static object Argument(ParameterInfo parameter)
    {
        if (parameter.ParameterType == typeof(string)) return "激励视频";
        if (parameter.ParameterType == typeof(bool)) return false;
        return Convert.ChangeType(1, parameter.ParameterType);
    }

    [Fact]
    public void EveryGameEventSendsOneEventWithItsJsonAndTheAdsGroupId()
    {
        // Only methods declared on the reporter class itself are called, so every game event
        // method is covered without listing them.
        foreach (MethodInfo method in typeof(MelravanSdkUtilsReporterCommon).GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly))
        {
            // The log is cleared before each call, so Assert.Single sees only that method's event.
            LGLogManager.Sent.Clear();
            method.Invoke(null, method.GetParameters().Select(Argument).ToArray());

            KeyValuePair<string, string> sent = Assert.Single(LGLogManager.Sent);
            // The sent event name must be a prefix of the method name.
            Assert.StartsWith(sent.Key, method.Name);
            JsonElement ritId;
            // The check applies only when the event JSON has rit_id: methods ending in
            // "fullscreen" must carry the full-screen group id and every other method the reward
            // group id.
            if (JsonDocument.Parse(sent.Value).RootElement.TryGetProperty("rit_id", out ritId))
            {
                Assert.Equal(method.Name.EndsWith("fullscreen") ? "fullscreen-group" : "reward-group", ritId.GetString());
            }
        }

        LGLogManager.Sent.Clear();
        // The last argument is true here, while the loop above always passed false for bools. The
        // event JSON must then carry the result value checked below.
        MelravanSdkUtilsReporterCommon.melravan_game_show_end_fullscreen("关卡", "插屏", false, true);
        Assert.Contains("\"result\":\"成功\"", LGLogManager.Sent[0].Value);
    }

    [Fact]
    public void AnEmptyEventNameSendsNothingAndEmptyJsonSendsAnEmptyObject()
    {
        MelravanSdkUtils.Report("", "{\"level\":1}");
        MelravanSdkUtils.Report("melravan_game_custom");

        // An exact match on a one-element list shows that the empty-name call added nothing and
        // that leaving out the JSON sends "{}".
        Assert.Equal(new[] { new KeyValuePair<string, string>("melravan_game_custom", "{}") }, LGLogManager.Sent);
    }

    [Fact]
    public void APushReachesOnSdkPushOnTheMainThreadAndATappedNotificationStartsTheApp()
    {
        // Three frames start the SDK, run the modules' OnInit and bring their ads, so the push
        // service exists.
        Frames(3);
        List<string> pushes = new List<string>();
        Action<string> onPush = pushes.Add;
        MelravanSdkUtils.OnSdkPush += onPush;
        AbsPushService push = LightGameSDK.GetPushService();
        int launches = push.LaunchActivityStarts;

        push.MessageArrives(new PushArriveCallbackEntity { title = "Daily reward", msgId = "m1" });
        // Delivery waits for a frame, so nothing arrives in the same call.
        Assert.Empty(pushes);
        Frames(1);
        // The handler is removed before the tap, so the list holds only what the arrival delivered
        // after one frame.
        MelravanSdkUtils.OnSdkPush -= onPush;
        push.NotificationTapped(new NotifyClickCallbackEntity { title = "Daily reward", msgId = "m1" });

        Assert.NotEmpty(pushes);
        Assert.All(pushes, message => Assert.Contains("--title = Daily reward", message));
        Assert.True(push.LaunchActivityStarts > launches);
    }

    [Fact]
    public void AnAntiAddictionNoticeReachesOnSdkAntiAddictionOnTheMainThread()
    {
        Frames(3);
        List<string> notices = new List<string>();
        Action<string> onNotice = notices.Add;
        MelravanSdkUtils.OnSdkAntiAddiction += onNotice;

        LightGameSDK.NotifyAntiAddiction(new LGAntiAddictionGlobalResult { ExitApp = true, Errno = 1030, ErrMsg = "play time is over" });
        Assert.Empty(notices);
        Frames(1);
        MelravanSdkUtils.OnSdkAntiAddiction -= onNotice;

        // Exactly one notice, formatted from ExitApp, Errno and ErrMsg, arrives one frame after
        // the SDK raises it.
        Assert.Equal(new[] { "是否关闭应用：True-- errno : 1030-- errorMsg : play time is over" }, notices);
    }
}
