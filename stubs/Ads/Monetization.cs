// Stand-in for the Unity Ads service (UnityEngine.Monetization): while the device is online a placement is
// ready; showing it prints which placement was shown.
using UnityEngine;

namespace UnityEngine.Monetization
{
    public static class Monetization
    {
        public static void Initialize(string gameId, bool testMode) { }
        public static bool IsReady(string placementId) => Application.internetReachability != NetworkReachability.NotReachable;
        public static PlacementContent GetPlacementContent(string placementId) =>
            IsReady(placementId) ? new ShowAdPlacementContent { placementId = placementId } : null;
    }

    public class PlacementContent
    {
        public string placementId;
    }

    public class ShowAdPlacementContent : PlacementContent
    {
        public void Show() => Debug.Log("Unity Ads showed placement " + placementId);
    }
}
