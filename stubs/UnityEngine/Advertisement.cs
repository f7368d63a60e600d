// Stand-in for the Unity Ads network: no ad is ever ready here, and Show only says that none is shown.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady(string placementId)
        {
            return false;
        }

        // onFinished would run once a shown ad has played to its end
        public static void Show(string placementId, System.Action onFinished = null)
        {
            Host.Print("no ad shown for " + placementId);
        }

        // Takes down a shown banner; none is ever shown here
        public static void Hide(string placementId)
        {
        }
    }
}
