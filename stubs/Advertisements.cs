// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements). No network here: a video is ready
// unless a test switches that off, and showing one prints a line and ends it as finished, unless a
// test sets another result.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool ready = true;

        public static ShowResult result = ShowResult.Finished;

        public static bool IsReady() { return ready; }

        public static bool IsReady(string placementId) { return ready; }

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("Video ad shown: " + placementId);
            options.resultCallback(result);
        }
    }
}
