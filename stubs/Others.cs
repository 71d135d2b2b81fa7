// Stand-ins for outside code that the game's scripts call: Unity's UI Text and post-processing
// Volume and TextMesh Pro as plain fields; Nice Vibrations (a device) prints the haptic; the ad
// service (helper.UnionAds) and the ad SDK's dislike callback print what they are asked and show no ad.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Color color = Color.white;
    }
}

namespace UnityEngine.Rendering
{
    public class Volume : Behaviour { }
}

namespace TMPro
{
    public class TMP_Text : Component
    {
        public string text;
        public Color color = Color.white;
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_Dropdown : Component
    {
        public int value;
    }
}

namespace MoreMountains.NiceVibrations
{
    public enum HapticTypes { SoftImpact }

    public static class MMVibrationManager
    {
        public static void Haptic(HapticTypes type) => Debug.Log("[haptic] " + type);
    }
}

namespace helper
{
    public class UnionAds
    {
        public static readonly UnionAds Instance = new UnionAds();
        public void ShowExpressInterstitialAd() => Debug.Log("[ad] interstitial asked for, none shown");
    }
}

namespace ByteDance.Union
{
    public interface IDislikeInteractionListener { }

    /// <summary>What the Java side is handed for the listener.</summary>
    public sealed class DislikeInteractionCallback
    {
        public readonly IDislikeInteractionListener listener;
        public DislikeInteractionCallback(IDislikeInteractionListener listener) { this.listener = listener; }
    }
}
