/*
 * Two lifecycle hooks; RealNameManager logs on OnInit and drops its waiting callbacks on
 * OnDestroy.
 */
namespace Melravan.SDK {
    public interface IMelravanSDKListener
    {
        void OnInit();
        void OnDestroy();
    }
}
