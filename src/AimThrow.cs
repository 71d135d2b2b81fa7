using System.Collections;
using UnityEngine;

/// <summary>
/// Drag to aim: while the player holds the screen, the point the held food hangs from follows the
/// pointer sideways; on release the food drops.
/// </summary>
public class AimThrow : MonoBehaviour
{
    public static AimThrow _self;

    public static bool ifCanMove;//筷子抬起后才能移动
    public static bool ifStartMove;//第一帧记录拖动起点

    public Rigidbody movePoint;//食物挂着的力点。

    private bool isAiming;
    private float startMouseX, startPointX;

    void Awake() {
        _self = this;
    }

    public void StartAim()
    {
        isAiming = true;
        _self.StartCoroutine("OnPlayerAim");
    }

    public void StopAim()
    {
        isAiming = false;
        _self.StopCoroutine("OnPlayerAim");

        MainCtrl.nowFood.setLive();
        MainCtrl._self.DorpFoodAni();
    }

    IEnumerator OnPlayerAim()
    {
        Vector3 _pos;
        while(isAiming)
        {
            if(ifCanMove)
            {
                if(ifStartMove)
                {
                    ifStartMove = false;
                    startMouseX = Input.mousePosition.x;
                    startPointX = movePoint.transform.position.x;
                }
                // The whole screen width is 2 × _W_half in the world; y and z stay.
                _pos = movePoint.transform.position;
                _pos.x = startPointX + (Input.mousePosition.x - startMouseX)/Screen.width*GameCameraSet._W_half*2f;
                _pos.x = Mathf.Clamp(_pos.x, MainCtrl.DropLimit.x*GameCameraSet._W_half, MainCtrl.DropLimit.y*GameCameraSet._W_half);
                movePoint.transform.position = _pos;
            }
            yield return 0;
        }
    }
}
