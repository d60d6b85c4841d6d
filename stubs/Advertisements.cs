// Stand-in for the engine's ad service (UnityEngine.Advertisements, not rebuilt): no ad network here, so a video is ready and watched to the end unless a test sets otherwise.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool ready = true;
		public static ShowResult result = ShowResult.Finished;

		public static bool IsReady (string placementId) => ready;

		public static void Show (string placementId, ShowOptions options) => options.resultCallback (ready ? result : ShowResult.Failed);
	}
}
