// Stand-in for the APMInsight agent (performance monitoring): it only notes that monitoring started.
public static class ApmAgent
{
    public static bool Started { get; private set; }

    public static void Init()
    {
        Started = true;
        UnityEngine.Debug.Log("APMInsight: monitoring started");
    }
}
