// Stand-in for the Unity Ads service (UnityEngine.Advertisements), an outside ad network: no ad is
// shown here, and every rewarded ad reports that it was watched to the end, so its reward runs.
namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Finished
	}

	public class ShowOptions
	{
		public System.Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static void Show(string placementId, ShowOptions showOptions)
		{
			Debug.Log("Advertisement: no ad network here; " + placementId + " counts as watched");
			showOptions.resultCallback(ShowResult.Finished);
		}
	}
}
