/*
 * Relays the LightGame SDK's real-name verification and real-name state query to callers that pass
 * one callback per request. Each request stores its callback in a field and starts the SDK call
 * with this class's handlers. Those handlers take the callback out, clear the field and pass the
 * result on behind a leading bool, true on success. OnDestroy drops any waiting callback, so a
 * later answer reaches nobody.
 */
using ByteDance.Union.LightGameSdkHelper;
using System;

namespace Melravan.SDK {
    public sealed class RealNameManager : IMelravanSDKListener
    {
        Action<bool, object> verifiedCallback;
        Action<bool, object, object> checkCallback;
        private string moduleName = "RealName";
        /// <summary>
        /// Placeholders in format survive both wrappers and are filled by LogFormat:
        /// Log("OnRealNameVerified isAdult = {0}", true) prints &lt;color=#3366FF&gt;RealName :
        /// OnRealNameVerified isAdult = True&lt;/color&gt;.
        /// </summary>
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
        }
        public void OnDestroy() {
            Log("OnDestroy");
            verifiedCallback = null;
            checkCallback = null;
        }
        public void OnRealNameVerified(Action<bool, object> callback) {
            // The callback is stored before the SDK call, so an answer given within that call
            // still finds it. A second request before the answer replaces the first callback.
            this.verifiedCallback = callback;
            LightGameSDK.RealNameAuth(RealNameVerifiedCallback, RealNameVerifiedFailCallback);
        }
        public void OnRealNameCheck(Action<bool, object, object> callback) {
            this.checkCallback = callback;
            LightGameSDK.GetRealNameState(RealNameCheckCallback, RealNameCheckFailCallback);
        }
        private void RealNameVerifiedCallback(bool isRealNameValid, bool isAdult)
        {
            Log("OnRealNameVerified isAdult = {0}", isAdult);
            // The callback is taken out and cleared before it runs. A callback that starts another
            // request therefore keeps the callback it stores, and each stored callback runs at
            // most once.
            Action<bool, object> callback = verifiedCallback;
            verifiedCallback = null;
            if (callback != null) {
                callback(true, isAdult);
            }
        }
        private void RealNameVerifiedFailCallback(int code, string message)
        {
            Log("OnRealNameVerifiedFail {0} {1}", code, message);
            Action<bool, object> callback = verifiedCallback;
            verifiedCallback = null;
            if (callback != null) {
                callback(false, message);
            }
        }
        private void RealNameCheckCallback(bool isRealNameValid, bool isAdult)
        {
            Log("OnRealNameCheck isRealNameValid = {0}, isAdult = {1}", isRealNameValid, isAdult);
            Action<bool, object, object> callback = checkCallback;
            checkCallback = null;
            if (callback != null) {
                callback(true, isRealNameValid, isAdult);
            }
        }
        private void RealNameCheckFailCallback(int code, string message)
        {
            Log("OnRealNameCheckFail {0} {1}", code, message);
            Action<bool, object, object> callback = checkCallback;
            checkCallback = null;
            if (callback != null) {
                callback(false, code, message);
            }
        }
    }
}
