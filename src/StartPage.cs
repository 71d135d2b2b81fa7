/*
 * Level intro page: it shows the zero-padded level number and title, fades them in, and on a
 * screen tap fades itself out and starts play. Start stores the singleton and the title's rest
 * position, then ResetPage rebuilds the level through MainCtrl and replays the intro. ifBtn_hide
 * gates taps: it becomes true only when the title fade ends, and the first accepted tap clears it.
 * After the one-second background fade, the page deactivates and sets MainCtrl.ifGaming.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class StartPage : MonoBehaviour
{
    public GameObject lvNum;
    public GameObject lvTitle;
    public SpriteRenderer bg;

    public static StartPage _self;

    private Vector3 title_pos;
    private bool ifBtn_hide = true;
    public GameObject btn_hide;
    // Start is called before the first frame update
    void Start()
    {
        _self = this;
        // The position is captured once, so each replay can snap the title back before animating
        // it.
        title_pos = lvTitle.transform.position;
        ResetPage();
    }
    
    public void ResetPage()
    {
        // Taps are blocked until the new intro's title fade completes.
        ifBtn_hide = false;
        SetCopy();
        Show();
    }
    private void SetCopy()
    {
        string _numText= MainCtrl.nowLv.ToString();
        // Single digits are padded, so level 7 shows "07"; levels are 1-based, hence nowLv - 1 as
        // the index into lvArray.
        if (MainCtrl.nowLv < 10)
        {
            _numText = "0" + MainCtrl.nowLv.ToString();
        }
        lvNum.GetComponent<TMP_Text>().text = _numText;
        lvTitle.GetComponent<Text>().text = LvInfo.lvTitle[LvInfo.lvArray[MainCtrl.nowLv - 1]];
    }
    private Color _tempColor;
    private void Show()
    {
        // Shown first, so that the renderers of a page hidden by HideThis are found. Restores alphas
        // left at zero by the previous hide: the background goes to 0.95, everything else to fully
        // opaque.
        this.gameObject.SetActive(true);
        for (int i = 0; i < GetComponentsInChildren<SpriteRenderer>().Length; i++)
        {
            if (GetComponentsInChildren<SpriteRenderer>()[i] == bg)
            {
                _tempColor = GetComponentsInChildren<SpriteRenderer>()[i].color;
                _tempColor.a = .95f;
                GetComponentsInChildren<SpriteRenderer>()[i].color = _tempColor;
            }
            else {
                _tempColor = GetComponentsInChildren<SpriteRenderer>()[i].color;
                _tempColor.a = 1f;
                GetComponentsInChildren<SpriteRenderer>()[i].color = _tempColor;
            }
        }

        lvNum.gameObject.SetActive(true);
        lvTitle.gameObject.SetActive(true);

        MainCtrl._self.ClearLevel();
        MainCtrl._self.CreateLevel(MainCtrl.nowLv);

        lvNum.GetComponent<TMP_Text>().color = new Color(1f, 1f, 1f, 0f);
        lvTitle.GetComponent<Text>().color = new Color(1f, 1f, 1f, 0f);
        // The number fades only to 20% opacity, while the title fades to full.
        lvNum.GetComponent<TMP_Text>().DOFade(0.2f, 2f).SetDelay(.1f);
        lvTitle.GetComponent<Text>().DOFade(1f, 2f).SetDelay(.1f).onComplete=ActiveBtn;
        lvTitle.GetComponent<Text>().transform.position = title_pos;
        // From() makes the title rise from one unit below its stored position up to that position.
        lvTitle.GetComponent<Text>().transform.DOMoveY(title_pos.y - 1, 2f).From().SetDelay(.1f);
    }

    private void ActiveBtn() {
        ifBtn_hide = true;
    }

    public void OnScreenClick()
    {
        if (ifBtn_hide)
        {
            ifBtn_hide = false;
            HideThisAni();
        }
    }

   

    void HideThisAni()
    {
        /*动画逻辑：
         * 1.背景白色图逐渐消失；
         * 2.食物干扰物、背景其他ui消失;
         * 4.开始生成食物
         */
        bg.DOFade(0f, 1f).SetEase(Ease.Linear).onComplete=HideThis;
        for (int i = 0; i < GetComponentsInChildren<SpriteRenderer>().Length; i++)
            {
            if (GetComponentsInChildren<SpriteRenderer>()[i] != bg)
            {
                // The other renderers fade in half a second, so they are gone before the bg fade
                // ends and HideThis runs.
                GetComponentsInChildren<SpriteRenderer>()[i].DOFade(0f, .5f);
            }
        }
        for (int i = 0; i < GetComponentsInChildren<TMP_Text>().Length; i++)
        {
            GetComponentsInChildren<TMP_Text>()[i].DOFade(0f, .5f);
        }
        for (int i = 0; i < GetComponentsInChildren<Text>().Length; i++)
        {
            GetComponentsInChildren<Text>()[i].DOFade(0f, .5f);
        }
        // Food is spawned at once, during the fades, while ifGaming stays false until HideThis
        // runs.
        MainCtrl._self.CreateFood();
    }
    private void HideThis()
    {
        this.gameObject.SetActive(false);
        MainCtrl.ifGaming = true;
    }


}
