/*
 * Wraps the light-game SDK account service so that each login, account switch or visitor-bind
 * request reports back exactly once through a caller-supplied callback. OnInit sets up the SDK
 * listener, subscribes to the static login success and failure events, and marks the manager
 * available. Each request method stores one pending callback and starts the SDK flow. Whichever
 * login event arrives next takes that callback, clears it and invokes it. A successful login also
 * caches the user for GetUser, and OnDestroy unsubscribes both events.
 */
using ByteDance.Union;
using ByteDance.Union.LightGameSdkHelper;
using System;

namespace Melravan.SDK {
    public sealed class AccountManager : IMelravanSDKListener
    {
        /// <summary>
        /// Holds a single pending request, so a second request made before the first result arrives
        /// replaces the first, and the earlier caller is never answered.
        /// </summary>
        Action<bool, object> callback;
        private bool isAvailable = false;
        private LGUser lgUser;
        private string moduleName = "Account";
        public AccountManager() { }
        public AccountManager(string moduleName)
        {
            this.moduleName = moduleName;
        }
        private void Log(string format, params object[] args)
        {
            if (!MelravanSdkUtils.ShowLog) {
                return;
            }
            string msg = string.Format("{0} : {1}", moduleName, format);
            UnityEngine.Debug.LogFormat(string.Format("<color={0}>{1}</color>", "#3366FF", msg), args);
        }
        public void OnInit() {
            Log("OnInit");
            LightGameSDK.GetAccountService().InitListener();
            RegisterEvents();
            isAvailable = true;
        }
        public void OnDestroy() {
            Log("OnDestroy");
            UnRegisterEvents();
        }
        private void RegisterEvents() {
            LGAbsAccountService.Login_Success_Callback += LoginSuccessCallback;
            LGAbsAccountService.Login_Fail_Callback += LoginFailCallback;
        }
        private void UnRegisterEvents() {
            LGAbsAccountService.Login_Success_Callback -= LoginSuccessCallback;
            LGAbsAccountService.Login_Fail_Callback -= LoginFailCallback;
        }
        private void LoginSuccessCallback(LGUser user, LGApiLoginType apiLoginType)
        {
            Log("OnLoginSuc {0}", apiLoginType.ToString());
            // The callback is copied before OnClose clears the field. If the callback itself
            // starts a new login, the new pending callback survives because the field was already
            // cleared.
            Action<bool, object> callback = this.callback;
            OnClose();
            if (callback != null) {
                // The user is cached only when a request was pending, so a login event with no
                // pending callback leaves GetUser unchanged.
                lgUser = user;
                callback(true,user);
            }
        }
        private void LoginFailCallback(LGSDKBaseResult baseResult, LGApiLoginType apiLoginType)
        {
            Log("OnLoginFail {0}", apiLoginType.ToString());
            Action<bool, object> callback = this.callback;
            OnClose();
            if (callback != null) {
                callback(false, baseResult);
            }
        }
        private void OnClose() {
            callback = null;
        }
        public void OnLogin(Action<bool,object> callback) {
            this.callback = callback;
            LightGameSDK.NormalLogin();
        }
        public void OnSwitchAccount(Action<bool, object> callback) {
            this.callback = callback;
            LightGameSDK.SwitchAccount();
        }
        public void OnBindAccount(Action<bool, object> callback)
        {
            this.callback = callback;
            LightGameSDK.VisitorBindAccount();
        }
        public bool IsVisitor() {
            return LightGameSDK.IsVisitor();
        }
        public LGUser GetUser() {
            return lgUser;
        }
        /// <summary>
        /// Becomes true in OnInit and is not reset by OnDestroy.
        /// </summary>
        public bool IsAvailable() {
            return isAvailable;
        }
    }
}
