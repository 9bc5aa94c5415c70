/*
 * Wraps an Android Java ad object so C# code can open its dislike dialog and register a listener;
 * each method forwards a call by method name to the Java object passed to the internal
 * constructor.
 */
using UnityEngine;

namespace ByteDance.Union
{
    /// <summary>
    /// 广告不喜欢
    /// </summary>
    public sealed class AdDislike
    {
        private readonly AndroidJavaObject ad;

        internal AdDislike(AndroidJavaObject ad)
        {
            this.ad = ad;
        }
        /// <summary>
        /// 显示不喜欢广告
        /// </summary>
        public void ShowDislikeDialog()
        {
            ad.Call("showDislikeDialog");
        }
        /// <summary>
        /// 设置不喜欢
        /// </summary>
        /// <param name="listener"></param>
        public void SetDislikeInteractionCallback(IDislikeInteractionListener listener)
        {
            // The C# listener is wrapped in a DislikeInteractionCallback before it is handed to
            // the Java side.
            DislikeInteractionCallback callback = new DislikeInteractionCallback(listener);
            ad.Call("setDislikeInteractionCallback", callback);
        }
    }
}
