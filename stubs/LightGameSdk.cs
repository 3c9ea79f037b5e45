// Stand-in for ByteDance's LightGame SDK (ByteDance.Union): init, the main-thread queue, the event log,
// push, sign-in, real-name and anti-addiction. The real services can't be had here: this keeps their
// state in memory, and the host plays their other side (a push that arrives, a tapped notification,
// an anti-addiction notice, what a person gives the real-name dialog).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ByteDance.Union
{
    public class PrivacyTime
    {
        public readonly string date;

        public PrivacyTime(string date)
        {
            this.date = date;
        }
    }

    public class LGOneKeyLoginConfig
    {
        public readonly Dictionary<string, KeyValuePair<string, string>> carriers = new Dictionary<string, KeyValuePair<string, string>>();

        public LGOneKeyLoginConfig setCMSetting(string appId, string appSecret) { return Set("CM", appId, appSecret); }
        public LGOneKeyLoginConfig setCUSetting(string appId, string appSecret) { return Set("CU", appId, appSecret); }
        public LGOneKeyLoginConfig setCTSetting(string appId, string appSecret) { return Set("CT", appId, appSecret); }

        LGOneKeyLoginConfig Set(string carrier, string appId, string appSecret)
        {
            carriers[carrier] = new KeyValuePair<string, string>(appId, appSecret);
            return this;
        }
    }

    public class LightGameConfig
    {
        public enum LoginMode { Default = 1 }

        public string appId, appName, companyName, companyRegisterAddress, channel;
        public PrivacyTime privacyUpdate, privacyValid;
        public bool debug, enableFloatBall, showDefaultLogo, requestNickSystem;
        public LoginMode loginMode;
        public LGOneKeyLoginConfig oneKeyLogin;

        public class Builder
        {
            readonly LightGameConfig config = new LightGameConfig();

            public Builder AppID(string appId) { config.appId = appId; return this; }
            public Builder AppName(string appName) { config.appName = appName; return this; }
            public Builder AppCompanyName(string name) { config.companyName = name; return this; }
            public Builder AppCompanyRegisterAddress(string address) { config.companyRegisterAddress = address; return this; }
            public Builder Channel(string channel) { config.channel = channel; return this; }
            public Builder Debug(bool debug) { config.debug = debug; return this; }
            public Builder LoginMode(LightGameConfig.LoginMode mode) { config.loginMode = mode; return this; }
            public Builder OneKeyLogin(LGOneKeyLoginConfig oneKeyLogin) { config.oneKeyLogin = oneKeyLogin; return this; }
            public Builder EnableFloatBall(bool enable) { config.enableFloatBall = enable; return this; }
            public Builder ShowDefaultLogo(bool show) { config.showDefaultLogo = show; return this; }
            public Builder RequestNickSystem(bool request) { config.requestNickSystem = request; return this; }
            public LightGameConfig Build() { return config; }

            public Builder AppPrivacyTime(PrivacyTime update, PrivacyTime valid)
            {
                config.privacyUpdate = update;
                config.privacyValid = valid;
                return this;
            }
        }
    }

    public interface ILGSdkInitCallback
    {
        void OnInitSuccess();
        void OniOSSdkInitSuccess(string deviceID, string installID, string ssID, string userUniqueID);
    }

    public interface ILGPrivacyPolicyCallback
    {
        string[] onUserAgree();
    }

    public interface ILGAntiAddictionGlobalCallback
    {
        void onTriggerAntiAddiction(LGAntiAddictionGlobalResult result);
    }

    public class LGAntiAddictionGlobalResult
    {
        public bool ExitApp;
        public int Errno;
        public string ErrMsg;
    }

    public static class Log
    {
        public static void D(string message)
        {
            UnityEngine.Debug.Log("[LightGame] " + message);
        }
    }

    // The event log's server: it keeps what it was sent, in order.
    public static class LGLogManager
    {
        public static readonly List<KeyValuePair<string, string>> Sent = new List<KeyValuePair<string, string>>();

        public static void OnEventV3(string eventName, string json)
        {
            Sent.Add(new KeyValuePair<string, string>(eventName, json));
            Log.D("OnEventV3 " + eventName + " " + json);
        }
    }

    // The SDK's main-thread queue: work handed to it runs on the next frame, a delayed task once the game clock reaches it.
    public static class UnitThreadUtil
    {
        public static void QueueOnMainThread(Action action)
        {
            QueueOnMainThread(action, 0);
        }

        public static void QueueOnMainThread(Action action, float seconds)
        {
            MainThreadQueue.Add(action, seconds);
        }
    }

    public static class UnityDispatcher
    {
        public static void PostTask(Action action)
        {
            UnitThreadUtil.QueueOnMainThread(action);
        }
    }

    internal sealed class MainThreadQueue : MonoBehaviour
    {
        static MainThreadQueue instance;
        readonly List<KeyValuePair<float, Action>> tasks = new List<KeyValuePair<float, Action>>();

        internal static void Add(Action action, float seconds)
        {
            if (instance == null) instance = new GameObject("LightGameMainThread").AddComponent<MainThreadQueue>();
            instance.tasks.Add(new KeyValuePair<float, Action>(Time.time + seconds, action));
        }

        void Update()
        {
            List<KeyValuePair<float, Action>> due = tasks.FindAll(t => t.Key <= Time.time);
            tasks.RemoveAll(t => t.Key <= Time.time);
            foreach (KeyValuePair<float, Action> task in due)
            {
                try { task.Value(); }
                catch (Exception e) { UnityEngine.Debug.Log(e); }
            }
        }
    }

    public class PushMessageEntity
    {
        public string from, title, text, imgUrl, openUrl, msgId;
    }

    public class PushArriveCallbackEntity : PushMessageEntity { }

    public class NotifyClickCallbackEntity : PushMessageEntity { }

    public class AbsPushService
    {
        public static event Action<NotifyClickCallbackEntity> Android_Notification_Click_Callback;
        public static event Action<PushArriveCallbackEntity> Android_Push_Message_Arrive_Callback;

        readonly List<Action> held = new List<Action>();
        bool callbacksReady;

        public bool RedBadge { get; private set; }
        public int LaunchActivityStarts { get; private set; }

        public void Android_EnableRedBadgeWithDefaultStrategy(bool enable) { RedBadge = enable; }
        public void Android_StartLaunchActivity() { LaunchActivityStarts++; }

        // Until the game says its callbacks are in place, what arrives is held.
        public void InitAndroidCallbackFinish()
        {
            callbacksReady = true;
            foreach (Action deliver in held) deliver();
            held.Clear();
        }

        // The host plays the push server and the person who taps the notification.
        public void MessageArrives(PushArriveCallbackEntity message) { Deliver(() => Android_Push_Message_Arrive_Callback?.Invoke(message)); }
        public void NotificationTapped(NotifyClickCallbackEntity notification) { Deliver(() => Android_Notification_Click_Callback?.Invoke(notification)); }

        void Deliver(Action deliver)
        {
            if (callbacksReady) deliver();
            else held.Add(deliver);
        }
    }

    public class LGUser
    {
        public string userId;
        public bool isVisitor, isRealNameValid, isAdult;
    }

    public enum LGApiLoginType { NormalLogin, SwitchAccount, VisitorBindAccount }

    public class LGSDKBaseResult
    {
        public readonly int code;
        public readonly string message;

        public LGSDKBaseResult(int code, string message)
        {
            this.code = code;
            this.message = message;
        }

        public override string ToString() { return code + " " + message; }
    }

    public class LGAbsAccountService
    {
        public static event Action<LGUser, LGApiLoginType> Login_Success_Callback;
        public static event Action<LGSDKBaseResult, LGApiLoginType> Login_Fail_Callback;

        bool listening;

        public void InitListener() { listening = true; }

        internal void Answer(LGUser user, LGSDKBaseResult error, LGApiLoginType type)
        {
            if (!listening) return;
            // The login panel answers on a later frame.
            UnityDispatcher.PostTask(() =>
            {
                if (error == null) Login_Success_Callback?.Invoke(user, type);
                else Login_Fail_Callback?.Invoke(error, type);
            });
        }
    }
}

namespace ByteDance.Union.LightGameSdkHelper
{
    public static class LightGameSDK
    {
        public const int NotLoggedIn = -1;

        static readonly List<ILGSdkInitCallback> initCallbacks = new List<ILGSdkInitCallback>();
        static readonly AbsPushService push = new AbsPushService();
        static readonly LGAbsAccountService account = new LGAbsAccountService();
        static readonly AbsMediationAdService mediation = new AbsMediationAdService();
        static ILGPrivacyPolicyCallback privacyPolicy;
        static ILGAntiAddictionGlobalCallback antiAddiction;
        static Action<bool, bool> realNameResult;
        static LGUser user;
        static int users;

        public static LightGameConfig Config { get; private set; }
        public static string[] Permissions { get; private set; }

        // What the person gives the real-name dialog: the host's part.
        public static bool RealNameDialogAdult;

        public static AbsPushService GetPushService() { return push; }
        public static LGAbsAccountService GetAccountService() { return account; }
        public static AbsMediationAdService GetMediationAdService() { return mediation; }
        public static void SetPrivacyPolicyCallback(ILGPrivacyPolicyCallback callback) { privacyPolicy = callback; }
        public static void SetAntiAddictionGlobalCallback(ILGAntiAddictionGlobalCallback callback) { antiAddiction = callback; }
        public static void AddSdkInitCallback(ILGSdkInitCallback callback) { initCallbacks.Add(callback); }

        public static void SetGlobalRealNameAuthCallback(Action<bool, bool> onResult, Action<int, string> onError)
        {
            realNameResult = onResult;
        }

        // A session begins with nobody logged in; init ends on the main thread, once the person has agreed to the privacy policy.
        public static void Init(LightGameConfig config)
        {
            Config = config;
            user = null;
            UnityDispatcher.PostTask(() =>
            {
                Permissions = privacyPolicy == null ? new string[0] : privacyPolicy.onUserAgree();
                foreach (ILGSdkInitCallback callback in initCallbacks) callback.OnInitSuccess();
                initCallbacks.Clear();
            });
        }

        public static void NormalLogin()
        {
            if (user == null) user = NewUser(true);
            account.Answer(user, null, LGApiLoginType.NormalLogin);
        }

        public static void SwitchAccount()
        {
            user = NewUser(false);
            account.Answer(user, null, LGApiLoginType.SwitchAccount);
        }

        public static void VisitorBindAccount()
        {
            if (user == null || !user.isVisitor)
            {
                account.Answer(null, new LGSDKBaseResult(NotLoggedIn, "no visitor is logged in"), LGApiLoginType.VisitorBindAccount);
                return;
            }
            user.isVisitor = false;
            account.Answer(user, null, LGApiLoginType.VisitorBindAccount);
        }

        public static bool IsVisitor()
        {
            return user == null || user.isVisitor;
        }

        static LGUser NewUser(bool isVisitor)
        {
            LGUser newUser = new LGUser();
            newUser.userId = "user" + (++users);
            newUser.isVisitor = isVisitor;
            return newUser;
        }

        // The real-name dialog for the logged-in user, answered on a later frame: onResult(isRealNameValid, isAdult), or onError(code, message) at once.
        public static void RealNameAuth(Action<bool, bool> onResult, Action<int, string> onError)
        {
            if (!LoggedIn(onError)) return;
            LGUser person = user;
            UnityDispatcher.PostTask(() =>
            {
                person.isRealNameValid = true;
                person.isAdult = RealNameDialogAdult;
                onResult(true, person.isAdult);
                if (realNameResult != null) realNameResult(true, person.isAdult);
            });
        }

        public static void GetRealNameState(Action<bool, bool> onResult, Action<int, string> onError)
        {
            if (LoggedIn(onError)) onResult(user.isRealNameValid, user.isAdult);
        }

        static bool LoggedIn(Action<int, string> onError)
        {
            if (user == null) onError(NotLoggedIn, "nobody is logged in");
            return user != null;
        }

        // The host plays the anti-addiction server's notice.
        public static void NotifyAntiAddiction(LGAntiAddictionGlobalResult result)
        {
            if (antiAddiction != null) antiAddiction.onTriggerAntiAddiction(result);
        }
    }
}
