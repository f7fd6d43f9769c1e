// Stand-in for the Unity Ads service: a placement is always ready and its video plays to the end at once.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Finished, Skipped, Failed }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId) { return true; }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Unity Ads show " + placementId);
            options.resultCallback(ShowResult.Finished);
        }
    }
}
