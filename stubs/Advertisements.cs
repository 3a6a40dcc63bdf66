// Stand-in for Unity's ad service (namespace UnityEngine.Advertisements), which is not rebuilt: no ad
// is fetched or played. Show writes a line and answers Finished at once.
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
        /// <summary>Whether a placement is ready; only tests switch it off.</summary>
        public static bool ready = true;

        public static bool IsReady(string placementId) => ready;

        public static void Show(string placementId, ShowOptions options = null)
        {
            Console.WriteLine("ad shown: " + placementId);
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
