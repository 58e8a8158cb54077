// Stands in for Unity Ads: there is no ad network here. An ad is always ready and reports result,
// Finished unless a test's own call sets another.
using System;

namespace UnityEngine.Advertisements {
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement {
        public static ShowResult result = ShowResult.Finished;
        public static bool IsReady (string placementId) => true;
        public static void Show (string placementId, ShowOptions options) => options.resultCallback?.Invoke (result);
    }
}
