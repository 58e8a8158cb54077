using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;

namespace Ads {
    /// <summary>
    /// The hotel's rewarded ad. Yield on Show, then read adRequested: true only when the ad was
    /// watched to its end.
    /// </summary>
    public class Reward : CustomAsset <Reward> {
        public bool adRequested;
        bool waiting;

        public IEnumerator Show () {
            adRequested = false;
            if(Advertisement.IsReady ("rewardedVideo")) {
                waiting = true;
                ShowOptions options = new ShowOptions ();
                options.resultCallback = Finished;
                Advertisement.Show ("rewardedVideo", options);
                while(waiting)
                    yield return null;
            }
        }
        void Finished (ShowResult result) {
            adRequested = result == ShowResult.Finished;
            waiting = false;
        }
    }
}
