// Plain stand-in for the Appodeal ad plug-in, written for this project: not the plug-in's code.
// No ad network is reached; the host plays the network's part by calling cache.

namespace AppodealAds.Unity.Common
{
    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded(bool isPrecache);
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoClosed(bool finished);
        void onRewardedVideoFinished(double amount, string name);
    }
}

namespace AppodealAds.Unity.Api
{
    using AppodealAds.Unity.Common;

    public static class Appodeal
    {
        public const int INTERSTITIAL = 3;
        public const int REWARDED_VIDEO = 128;

        static IRewardedVideoAdListener rewardedListener;
        static int loadedTypes;

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) => rewardedListener = listener;

        /// <summary>Marks the types as delivered by the network.</summary>
        public static void cache(int adTypes)
        {
            loadedTypes |= adTypes;
            if ((adTypes & REWARDED_VIDEO) != 0) rewardedListener?.onRewardedVideoLoaded(false);
        }

        public static bool isLoaded(int adTypes) => adTypes != 0 && (loadedTypes & adTypes) == adTypes;

        /// <summary>Uses a loaded ad up; a type not loaded shows nothing.</summary>
        public static bool show(int adTypes)
        {
            if (!isLoaded(adTypes)) return false;
            loadedTypes &= ~adTypes;
            if (adTypes == REWARDED_VIDEO && rewardedListener != null)
            {
                rewardedListener.onRewardedVideoShown();
                rewardedListener.onRewardedVideoFinished(1, "reward");
                rewardedListener.onRewardedVideoClosed(true);
            }
            return true;
        }
    }
}
