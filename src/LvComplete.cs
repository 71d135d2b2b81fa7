using UnityEngine;

/// <summary>
/// Level cleared: saves the next level and shows its intro.
/// </summary>
public class LvComplete : MonoBehaviour
{
    public static LvComplete _self;

    void Awake() {
        _self = this;
    }

    public void GameWin()
    {
        MainCtrl.ifGaming = false;

        MainCtrl.playedLv = Mathf.Max(MainCtrl.playedLv, MainCtrl.nowLv);
        // The last level stays the current one.
        if(MainCtrl.nowLv < LvInfo.lvArray.Length)
        {
            MainCtrl.nowLv++;
        }
        PlayerPrefs.SetInt("nowLv",MainCtrl.nowLv);
        PlayerPrefs.SetInt("playedLv",MainCtrl.playedLv);

        StartPage._self.ResetPage();
    }
}
