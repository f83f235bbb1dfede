// Stands in for the platform's in-app store review (Google Play In-App Review, iOS SKStoreReviewController):
// each request is printed to standard error.
using UnityEngine;

public static class StoreReview
{
    public static void RequestReview()
    {
        Debug.Log("[StoreReview] review requested");
    }
}
