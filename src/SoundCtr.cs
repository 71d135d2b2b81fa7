/*
 * When food hits something on layer 10, it triggers a soft haptic pulse and the parent
 * SingleFood's sound, which is not restarted while it is playing.
 */
using UnityEngine;
using MoreMountains.NiceVibrations;
public class SoundCtr : MonoBehaviour
{
    private SingleFood thefood;
    // Start is called before the first frame update
    void Start()
    {
        thefood = GetComponentInParent<SingleFood>();
    }
    void OnCollisionEnter(Collision _other)
    {
        if (_other.gameObject.layer == 10)
        {
            MMVibrationManager.Haptic(HapticTypes.SoftImpact);
            thefood.PlaySound();
        }
    }
}
