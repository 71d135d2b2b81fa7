using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using TMPro;

public class SetTimeText : MonoBehaviour
{
    string timeT;

    public Canvas thisCanvas;
    string _hour;
    string _minute;
    
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Text>().text = "haha";
        thisCanvas.worldCamera = Camera.main;
    }

    // Update is called once per frame
    void Update()
    {
        // Pads minutes to two digits, so 9 becomes "09".
        if(DateTime.Now.Minute<10)
        {
            _minute = "0"+DateTime.Now.Minute.ToString();
        }
        else
        {
            _minute = DateTime.Now.Minute.ToString();
        }

        // 12-hour display in Chinese with morning and afternoon prefixes: hour 13 shows as 1, noon
        // as 下午 12, and midnight as 上午 12.
        _hour = ((DateTime.Now.Hour+11)%12+1).ToString();
        if(DateTime.Now.Hour>=12)
        {
            timeT = "下午 "+_hour+":"+_minute;
        }
        else
        {
            timeT = "上午 "+_hour+":"+_minute; 
        }
        


        // Rebuilt every frame, so the text never falls more than a frame behind the clock.
        GetComponent<Text>().text = timeT;




    }
}
