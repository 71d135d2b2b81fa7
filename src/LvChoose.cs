using UnityEngine;

/// <summary>
/// Level menu; only its hint-ad button is used by the game so far.
/// </summary>
public class LvChoose : MonoBehaviour
{
    public static LvChoose _self;

    public GameObject hintADBtn;//看广告提示按钮

    void Awake() {
        _self = this;
        hintADBtn.SetActive(false);
    }

    public void ShowHintADBtn()
    {
        hintADBtn.SetActive(true);
    }
}
