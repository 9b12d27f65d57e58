// Stand-in for the Unity Ads service (UnityEngine.Advertisements). No ad is fetched: every
// placement is ready once Initialize has run, and a shown ad reports its result to the callback:
// Finished, unless a test's own call chooses Skipped or Failed.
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
        public static bool isSupported { get { return true; } }
        public static bool isInitialized { get; private set; }
        /// <summary>How the next ads end; only a test sets it.</summary>
        public static ShowResult outcome = ShowResult.Finished;

        public static void Initialize(string gameId) { isInitialized = true; }
        public static bool IsReady(string placementId) { return isInitialized; }

        public static void Show(string placementId, ShowOptions options)
        {
            if (isInitialized && options != null && options.resultCallback != null) options.resultCallback(outcome);
        }

        internal static void Reset()
        {
            isInitialized = false;
            outcome = ShowResult.Finished;
        }
    }
}
