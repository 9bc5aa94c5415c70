// Stand-in for the Pangle ad SDK for Unity, an ad service that is not here: it starts at once,
// loads a rewarded video on request and plays it through to its listener. Only what the game's
// scripts call is here.
using System;

/// <summary>
/// The SDK's entry point.
/// </summary>
public class Pangle : PangleBase
{
    /// <summary>
    /// Answers the callback with success.
    /// </summary>
    public static new void InitializeSDK(PangleInitializeCallBack callback)
    {
        callback(true, "Pangle " + PangleSdkVersion);
    }
}

namespace ByteDance.Union
{
    public static class SDK
    {
        public static AdNative CreateAdNative()
        {
            return new AdNative();
        }

        /// <summary>
        /// Stands in for Android's permission dialog: nothing to ask here.
        /// </summary>
        public static void RequestPermissionIfNecessary()
        {
        }
    }

    public enum AdOrientation
    {
        Vertical,
        Horizontal,
    }

    /// <summary>
    /// What an ad request asks for.
    /// </summary>
    public sealed class AdSlot
    {
        string codeId, userId, mediaExtra;
        bool supportDeepLink;
        int width, height;
        AdOrientation orientation;

        public sealed class Builder
        {
            readonly AdSlot slot = new AdSlot();

            public Builder SetCodeId(string codeId)
            {
                slot.codeId = codeId;
                return this;
            }

            public Builder SetSupportDeepLink(bool support)
            {
                slot.supportDeepLink = support;
                return this;
            }

            public Builder SetImageAcceptedSize(int width, int height)
            {
                slot.width = width;
                slot.height = height;
                return this;
            }

            public Builder SetUserID(string userId)
            {
                slot.userId = userId;
                return this;
            }

            public Builder SetMediaExtra(string mediaExtra)
            {
                slot.mediaExtra = mediaExtra;
                return this;
            }

            public Builder SetOrientation(AdOrientation orientation)
            {
                slot.orientation = orientation;
                return this;
            }

            public AdSlot Build()
            {
                return slot;
            }
        }
    }

    public sealed class AdNative
    {
        /// <summary>
        /// Loads at once: the listener gets the video through OnRewardVideoAdLoad.
        /// </summary>
        public void LoadRewardVideoAd(AdSlot adSlot, IRewardVideoAdListener listener)
        {
            listener.OnRewardVideoAdLoad(new RewardVideoAd());
        }
    }

    public sealed class RewardVideoAd : IDisposable
    {
        IRewardAdInteractionListener interactionListener;

        public void SetRewardAdInteractionListener(IRewardAdInteractionListener listener)
        {
            interactionListener = listener;
        }

        /// <summary>
        /// No app download ads here: the listener is never called.
        /// </summary>
        public void SetDownloadListener(IAppDownloadListener listener)
        {
        }

        /// <summary>
        /// Plays the video through: shown, completed, closed.
        /// </summary>
        public void ShowRewardVideoAd()
        {
            interactionListener?.OnAdShow();
            interactionListener?.OnVideoComplete();
            interactionListener?.OnAdClose();
        }

        public void Dispose()
        {
            interactionListener = null;
        }
    }

    public sealed class ExpressRewardVideoAd
    {
    }

    public interface IRewardVideoAdListener
    {
        void OnError(int code, string message);
        void OnRewardVideoAdLoad(RewardVideoAd ad);
        void OnExpressRewardVideoAdLoad(ExpressRewardVideoAd ad);
        void OnRewardVideoCached();
        void OnRewardVideoCached(RewardVideoAd ad);
    }

    public interface IRewardAdInteractionListener
    {
        void OnAdShow();
        void OnAdVideoBarClick();
        void OnAdClose();
        void OnVideoSkip();
        void OnVideoComplete();
        void OnVideoError();
        void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName);
    }

    public interface IAppDownloadListener
    {
        void OnIdle();
        void OnDownloadActive(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadPaused(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadFailed(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadFinished(long totalBytes, string fileName, string appName);
        void OnInstalled(string fileName, string appName);
    }

    public interface IDislikeInteractionListener
    {
    }

    /// <summary>
    /// Hands a dislike listener to the Android side.
    /// </summary>
    public sealed class DislikeInteractionCallback
    {
        readonly IDislikeInteractionListener listener;

        public DislikeInteractionCallback(IDislikeInteractionListener listener)
        {
            this.listener = listener;
        }
    }
}
