/*
 * Runs an ending sequence of logo, text and physics letter pieces. Update waits for the first
 * frame where MainCtrl.ifGaming is true and calls StartLevel once, whose tweens end by showing the
 * first group of pieces. Each letter that leaves the border calls CharOut through LvEnd_char, and
 * the running total reveals the second group, the third group and then the end bubble. The
 * bubble's first layer-9 collision calls GoAlert.
 */
using UnityEngine;
using DG.Tweening;

public class LvEnd : MonoBehaviour
{
    private AudioSource bgm;
    public GameObject _logo;
    public MeshRenderer _copy;
    
    public static LvEnd _self;

    public GameObject _copy1,_copy2,_copy3;
    public GameObject _endBubble;
    public GameObject _alert;
    
    int charCount;

    bool ifFirst;
        
    // Start is called before the first frame update
    void Start()
    {
        ifFirst = true;
        bgm = GetComponent<AudioSource>();
        _logo.SetActive(false);
        _copy.material.SetFloat("_Offset",1f);
        _self = this;
        charCount = 0;
        
        _copy1.SetActive(false);
        _copy2.SetActive(false);
        _copy3.SetActive(false);
        _endBubble.SetActive(false);
        _alert.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if(ifFirst && MainCtrl.ifGaming)
        {
            ifFirst = false;
            StartLevel();
        }
    }


    void StartLevel()
    {
        _logo.SetActive(true);
        bgm.Play();
        _logo.transform.DOScale(2, 8.5f).SetEase(Ease.InQuint);
        // The fade starts at 6 s and lasts 2.5 s, so the logo is gone just as the 8.5 s scale
        // ends.
        _logo.GetComponent<SpriteRenderer>().DOFade(0f,2.5f).SetDelay(6f);
        _copy.material.DOFloat(0.1f,"_Offset",7f).SetEase(Ease.InSine).SetDelay(0f);

        // Both tweens drive _Offset. The first goes to 0.1 over 7 s; this one starts at 7 s and
        // reaches -0.03 at 8.6 s, then shows the first group.
        _copy.material.DOFloat(-0.03f,"_Offset",1.6f).SetDelay(7f).SetEase(Ease.Linear).onComplete = ShowCopy1;
    }




    public void CharOut()
    {
        charCount++;

        // The count covers all letters and only grows, so each case fires once, on the 3rd, 7th
        // and 13th exits.
        switch(charCount)
        {
            case 3:
                ShowCopy2();
                break;
            case 7:
                ShowCopy3();
                break;
            case 13:
                ShowBubble();
                break;
            default:

                break;
        }


    }

    void ShowCopy1()
    {
        _copy1.SetActive(true);
        int _cc = 0;
        // _copy1 is activated first because GetComponentsInChildren skips inactive objects by
        // default. Each piece grows from zero to a random 0.8–1.2 scale, 0.1 s after the one
        // before (the fifth starts at 0.4 s). It also gets a drift of at most 0.05 per axis and a
        // z spin of at most 0.5.
        foreach(Rigidbody _r in _copy1.GetComponentsInChildren<Rigidbody>())
        {
            _r.transform.localScale = Vector3.zero;
            
            _r.transform.DOScale(0.8f+Random.value*0.4f,0.5f).SetEase(Ease.OutSine).SetDelay(0.1f*_cc);
            _cc++;

            _r.velocity = new Vector3(Random.value-0.5f,Random.value-0.5f,0f)*0.1f;
            _r.angularVelocity = new Vector3(0f,0f,Random.value - 0.5f);
        }
    }
    void ShowCopy2()
    {
        _copy2.SetActive(true);
        int _cc = 0;
        foreach(Rigidbody _r in _copy2.GetComponentsInChildren<Rigidbody>())
        {
            _r.transform.localScale = Vector3.zero;
            
            _r.transform.DOScale(0.8f+Random.value*0.4f,0.5f).SetEase(Ease.OutSine).SetDelay(0.1f*_cc);
            _cc++;

            _r.velocity = new Vector3(Random.value-0.5f,Random.value-0.5f,0f)*0.1f;
            _r.angularVelocity = new Vector3(0f,0f,Random.value - 0.5f);
        }
    }
    void ShowCopy3()
    {
        _copy3.SetActive(true);
        int _cc = 0;
        foreach(Rigidbody _r in _copy3.GetComponentsInChildren<Rigidbody>())
        {
            _r.transform.localScale = Vector3.zero;
            
            _r.transform.DOScale(0.8f+Random.value*0.4f,0.5f).SetEase(Ease.OutSine).SetDelay(0.1f*_cc);
            _cc++;

            _r.velocity = new Vector3(Random.value-0.5f,Random.value-0.5f,0f)*0.1f;
            _r.angularVelocity = new Vector3(0f,0f,Random.value - 0.5f);
        }
    }

    void ShowBubble()
    {
        _endBubble.SetActive(true);
        // From() makes the bubble grow from zero to its set scale, overshooting slightly.
        _endBubble.transform.DOScale(0f,0.5f).From().SetEase(Ease.OutBack);
    }

    public void GoAlert()
    {
        _alert.SetActive(true);
        _alert.transform.DOScale(0f,0.5f).From().SetEase(Ease.OutBack);
    }


}
