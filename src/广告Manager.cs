/*
 * Wraps the Pangle SDK to handle one rewarded video at a time, reached through the static 广告
 * field. Start initializes the SDK. LoadRewardAd requests an ad through the lazily created
 * AdNative, and the listener stores it in rewardAd when it arrives. ShowRewardAd plays the stored
 * ad, the interaction listener grants the reward on skip or completion, and closing the ad
 * disposes it, so a new load is needed.
 */
using UnityEngine;
using ByteDance.Union;
using ByteDance;

/// <summary>
/// 穿山甲
/// </summary>
public class 广告Manager : MonoBehaviour
{
    public static 广告Manager 广告;
    private AdNative adNative;
    private RewardVideoAd rewardAd;
    /// <summary>
    /// 初始化
    /// </summary>
    private void Awake()
    {
        if (广告 == null)
        {
            广告 = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    void Start()
    {
        //InitializeSDK传入配置
        Pangle.InitializeSDK(callbackmethod);
    }
    /// <summary>
    /// 本地限制
    /// </summary>
    void 激励视频限制()
    {
        // Compares the stored day of the month with today's. On a different day the ad count is
        // reset to 0 and today is stored; on first use only today is stored. For example, stored
        // 14 and today 15 gives a count of 0 and a stored 15.
        if (PlayerPrefs.HasKey("day"))
        {
            //之前看过激励视频
            int day_last = PlayerPrefs.GetInt("day");
            int day_curr = System.DateTime.Now.Day;
            int num = PlayerPrefs.GetInt("广告次数");
            if (day_last != day_curr)
            {
                //第二天重置广告次数
                num = 0;
                PlayerPrefs.SetInt("广告次数", num);
                PlayerPrefs.SetInt("day", day_curr);
                PlayerPrefs.Save();
            }
        }
        else
        {
            //没有看过激励视频
            int day_curr = System.DateTime.Now.Day;
            PlayerPrefs.SetInt("day", day_curr);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// 看广告奖励收集
    /// </summary>
    public void 激励视频奖励()
    {
        // Gives 50 food, so 0 food after a loss becomes 50. SaveData(0) saves that food without
        // advancing the level, and GameManager.Update then keeps isGame true because food is above
        // zero.
        GameManager.Instance.isGame = true;
        GameManager.Instance.SetHp("Add", 50);
        GameManager.Instance.SaveData(0);
    }
    //创建回调方法
    /// <summary>
    /// 回调
    /// </summary>
    private static void callbackmethod(bool success, string message)
    {

    }
    /// <summary>
    /// 广告请求添加权限
    /// </summary>
    private AdNative AdNative
    {
        // The native loader is created once, on first access, but the permission request runs on
        // every access.
        get
        {
            if (adNative == null)
            {
                adNative = SDK.CreateAdNative();
            }
            SDK.RequestPermissionIfNecessary();
            return adNative;
        }
    }

    /// <summary>
    /// 激励视频广告加载
    /// </summary>
    public void LoadRewardAd()
    {
        // Any ad already held is disposed first, so loading again drops a loaded ad that was never
        // shown.
        if (rewardAd != null)
        {
            rewardAd.Dispose();
            rewardAd = null;
        }
        var codeId = "YOUR_REWARD_AD_CODE_ID";
        // The slot carries the placement id, an expected size of 1080 × 1920 px, a user id and
        // horizontal video orientation.
        var adSlot = new AdSlot.Builder()
            .SetCodeId(codeId)//广告位ID
            .SetSupportDeepLink(true)//是否支持DeepLink
            .SetImageAcceptedSize(1080, 1920)//期望模板渲染的view大小，单位px
            .SetUserID("user123") //用户id，必传参数
            .SetMediaExtra("media_extra")//附加参数，可选
            .SetOrientation(ByteDance.Union.AdOrientation.Horizontal) // 必填参数，期望视频的播放方向：AdOrientation.Horizontal 横版视频 AdOrientation.Vertical 竖版视频
            .Build();

        // The result arrives on RewardVideoAdListener, which is given this manager so it can store
        // the ad on it.
        AdNative.LoadRewardVideoAd(adSlot, new RewardVideoAdListener(this));
    }
    /// <summary>
    /// 展示视频
    /// </summary>
    public void ShowRewardAd()
    {
        // Returns without effect when no ad has arrived yet or the last one was closed.
        if (rewardAd == null)
        {
            return;
        }

        rewardAd.ShowRewardVideoAd();
    }
    /// <summary>
    /// 视频广告回调
    /// </summary>
    private sealed class RewardVideoAdListener : IRewardVideoAdListener
    {
        private 广告Manager manager;

        public RewardVideoAdListener(广告Manager manager)
        {
            this.manager = manager;
        }

        /// <summary>
        /// Load errors are ignored; rewardAd stays null after LoadRewardAd, so Show does nothing.
        /// </summary>
        public void OnError(int code, string message)
        {
        }

        public void OnRewardVideoAdLoad(RewardVideoAd ad)
        {
            // Both listeners are attached before the ad is stored, so shows and downloads of this
            // ad report back to the same manager.
            ad.SetRewardAdInteractionListener(new RewardAdInteractionListener(manager));
            ad.SetDownloadListener(new AppDownloadListener(manager));

            // Only one loaded ad is held: one that was still waiting is disposed before it is replaced.
            if (manager.rewardAd != null)
            {
                manager.rewardAd.Dispose();
            }
            manager.rewardAd = ad;
        }


        public void OnExpressRewardVideoAdLoad(ExpressRewardVideoAd ad)
        {
        }

        public void OnRewardVideoCached()
        {
        }

        public void OnRewardVideoCached(RewardVideoAd ad)
        {
        }
    }

    private sealed class RewardAdInteractionListener : IRewardAdInteractionListener
    {
        private 广告Manager manager;

        public RewardAdInteractionListener(广告Manager manager)
        {
            this.manager = manager;
        }

        public void OnAdShow()
        {
        }

        public void OnAdVideoBarClick()
        {
        }

        public void OnAdClose()
        {
            // Disposing and clearing on close means each loaded ad is shown at most once.
            manager.rewardAd.Dispose();
            manager.rewardAd = null;
        }

        public void OnVideoSkip()
        {
            // Skipping grants the same reward as finishing, so a viewer who skips still gets 50
            // food.
            manager.激励视频奖励();
        }

        public void OnVideoComplete()
        {
            manager.激励视频奖励();
        }

        public void OnVideoError()
        {
        }

        public void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName)
        {
        }
    }
    private sealed class AppDownloadListener : IAppDownloadListener
    {
        private 广告Manager manager;

        public AppDownloadListener(广告Manager manager)
        {
            this.manager = manager;
        }
        public void OnIdle()
        {
        }

        public void OnDownloadActive(long totalBytes, long currBytes, string fileName, string appName)
        {
        }

        public void OnDownloadPaused(long totalBytes, long currBytes, string fileName, string appName)
        {
        }

        public void OnDownloadFailed(long totalBytes, long currBytes, string fileName, string appName)
        {
        }

        public void OnDownloadFinished(long totalBytes, string fileName, string appName)
        {
        }

        public void OnInstalled(string fileName, string appName)
        {
        }
    }
}
