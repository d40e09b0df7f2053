// Stand-in for Unity Ads: there is no ad network, so once initialised an ad is always ready, and
// showing it prints a line and ends Finished at once.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }
		public static void Initialize(string gameId, bool testMode){ isInitialized = true; }
		public static bool IsReady(){ return isInitialized; }
		public static void Show(ShowOptions options){
			Debug.Log("Ad shown");
			options.resultCallback(ShowResult.Finished);
		}
	}
}
