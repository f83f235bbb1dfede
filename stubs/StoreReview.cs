// Stands in for the platform's in-app store review (Google Play In-App Review, iOS SKStoreReviewController):
// each request is printed to standard error and counted in StoreReview.requestCount.
using UnityEngine;

public static class StoreReview
{
    public static int requestCount;

    public static void RequestReview()
    {
        requestCount++;
        Debug.Log("[StoreReview] review requested");
    }
}
