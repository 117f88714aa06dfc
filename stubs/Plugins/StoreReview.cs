// Stand-in for Plugin.StoreReview: the store page is not opened; the store stand-in answers not rated.
using System;

namespace Plugin.StoreReview
{
    public class StoreReviewImplementation
    {
        public void OpenStoreReviewPage(string appId) => Console.WriteLine("StoreReview: open review page of " + appId);
    }

    public static class CrossStoreReview
    {
        public static StoreReviewImplementation Current { get; } = new StoreReviewImplementation();
    }
}
