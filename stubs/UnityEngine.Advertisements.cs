// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): every placement is ready, and Show
// prints the placement and answers its result callback inside the call with ResultForTests
// (Finished unless a test chooses Skipped or Failed).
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
        // Test control: the result every ad ends with.
        public static ShowResult ResultForTests = ShowResult.Finished;

        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("[Ads] showing " + placementId + ": " + ResultForTests);
            if (options != null && options.resultCallback != null) options.resultCallback(ResultForTests);
        }
    }
}
