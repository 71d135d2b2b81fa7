using UnityEngine;

/// <summary>
/// On the main camera: how far the view reaches from its centre, in world units.
/// </summary>
public class GameCameraSet : MonoBehaviour
{
    public static float _W_half, _H_half;

    void Awake() {
        Camera _cam = GetComponent<Camera>();
        _H_half = _cam.orthographicSize;
        _W_half = _H_half*_cam.aspect;
    }
}
