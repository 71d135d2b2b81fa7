/*
 * Wraps an Android Java ad object, forwarding dislike calls to it by Java method name.
 */
namespace ByteDance.Union
{
    using UnityEngine;

    public sealed class AdDislike
    {
        readonly AndroidJavaObject ad;

        internal AdDislike(AndroidJavaObject ad)
        {
            this.ad = ad;
        }

        public void ShowDislikeDialog()
        {
            this.ad.Call("showDislikeDialog");
        }

        public void SetDislikeInteractionCallback(IDislikeInteractionListener listener)
        {
            // The listener is wrapped so the Java side receives a callback object rather than the
            // C# interface.
            var callback = new DislikeInteractionCallback(listener);
            this.ad.Call("setDislikeInteractionCallback", callback);
        }
    }
}
