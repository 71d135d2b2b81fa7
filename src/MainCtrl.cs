/*
 * Keeps static state for the current food, level and input flags. Awake resets the flags and reads
 * progress from PlayerPrefs. CreateLevel resets per-level food settings and loads the prefab for a
 * shuffled position. CreateFood spawns a random food above the view, hangs it on AimThrow's
 * movePoint and counts the attempt toward an ad and a hint; ShowFood then lowers it and
 * SetChopstickBool enables input. DorpFoodAni raises the chopsticks again and spawns the next food
 * if ifAniEndCreateFood is set.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Only set food&level
/// </summary>
public class MainCtrl : MonoBehaviour
{

    public static SingleFood nowFood;
    public static bool foodCreated;
    public static MainCtrl _self;
    public static bool ifMusic;
    public static bool ifGaming;
    public GameObject playingGame;

    public static int nowLv,playedLv;

    public GameObject ToHide;//其它藏起来。

    //筷子
    public GameObject chopstickFront,chopstickBack;
    public Vector3 foodStartPos;

    public static float stayTimeToWin;//赢了之后停留时间

    public static bool ifCanDo;//用筷子夹起来

    public static bool ifAniEndCreateFood;//下落返回之后再生成食物

    public static string[] FoodNameA = {"Egg","Sausage","Toast"};
    public static float FoodSize = 1f;//1为原比例
    public static Vector2 DropLimit = new Vector2(-1,1);

    public GameObject disapearVFX;

    public static bool ifStayCanWin = true;//有些房间不能Stay赢

    public static int failHintCount;
    public static int failADCount;

    int fail_times_Ad;
    int fail_times_Hint;
    
    void Awake() {
        ToHide.SetActive(true);//DEBUG时关掉

        _self = this;
        
        Application.targetFrameRate = 60;
        ifMusic = true;
        ifGaming = false;
        ifCanDo = false;
        ifAniEndCreateFood = false;
        CheckSaveData();

        disapearVFX.SetActive(false);

        // fail_times_Ad is overwritten just below with 20.
        fail_times_Ad = 0;
        failHintCount = 0;

        fail_times_Ad = 20;//Look Ad
        fail_times_Hint = 12;//Hint




    }


    // Start is called before the first frame update
    void Start()
    {

    }

    void CheckSaveData()
    {
        // On the first run this seeds level 1 with nothing played, so the reads below always find
        // stored values.
        if(!PlayerPrefs.HasKey("nowLv"))
        {
            PlayerPrefs.SetInt("nowLv",1);
            PlayerPrefs.SetInt("playedLv",0);
        }

        nowLv = PlayerPrefs.GetInt("nowLv");
        playedLv = PlayerPrefs.GetInt("playedLv");
    }


    public void CreateFood()
    {
        if(nowFood)
        {
            Destroy(nowFood);
        }



        // x lands in the middle half of DropLimit, scaled by _W_half. With (-1,1) and Random.value
        // 0.8, (0 + 0.8 - 0.5) gives 0.3×_W_half; y is two units above _H_half.
        foodStartPos = new Vector3(((DropLimit.x+DropLimit.y)/2f +(DropLimit.y-DropLimit.x)*Random.value/2f - (DropLimit.y-DropLimit.x)/4f)*GameCameraSet._W_half, GameCameraSet._H_half + 2f, 0);
        GameObject _food = (GameObject)Resources.Load("Prefabs/Foods/"+FoodNameA[Random.Range(0,FoodNameA.Length)]);
        // The scale is set on the loaded prefab before Instantiate, so the clone copies it.
        _food.transform.localScale = new Vector3(FoodSize,FoodSize,FoodSize);
        
        nowFood = Instantiate(_food, foodStartPos, Quaternion.identity).GetComponent<SingleFood>();
        AimThrow._self.movePoint.transform.position = nowFood.transform.position;
        nowFood._base.GetComponent<CharacterJoint>().connectedBody = AimThrow._self.movePoint;
        nowFood.SetDone();

        CheckFailTime();

        ShowFood();
    }
    void CheckFailTime()
    {
        failADCount++;
        failHintCount++;

        // Counts grow by one per created food. With the limits 20 and 12, the ad shows on the 21st
        // food and the hint button on the 13th; each count then restarts at 0.
        if(failADCount>fail_times_Ad)
        {
            failADCount = 0;
            helper.UnionAds.Instance.ShowExpressInterstitialAd();
        }
        if(failHintCount>fail_times_Hint)
        {
            failHintCount = 0;
            LvChoose._self.ShowHintADBtn();
        }
        
    }



    void ShowFood()
    {
        chopstickFront.transform.DOLocalRotate(new Vector3(0f,0f,70f), 0.5f);
        chopstickBack.transform.DOLocalRotate(new Vector3(0f,0f,65f), 0.5f);
        // Input is enabled only when this move finishes, so food still being lowered can't be
        // released.
        AimThrow._self.movePoint.DOMove(new Vector3(foodStartPos.x, 5.5f, 0f), 0.5f).SetEase(Ease.OutBack).onComplete = SetChopstickBool;
    }

    public void DorpFoodAni()
    {
        ifCanDo = false;
        AimThrow._self.movePoint.transform.DOMoveY(foodStartPos.y, 0.5f).SetEase(Ease.InBack);

        chopstickFront.transform.DOLocalRotate(new Vector3(0f,0f,65f), 0.5f);
        // The next food is made only after the chopsticks close, and only when ifAniEndCreateFood
        // was set.
        chopstickBack.transform.DOLocalRotate(new Vector3(0f,0f,70f), 0.5f).onComplete=MaybeCreateFood;
    }

    void MaybeCreateFood()
    {
        if(ifAniEndCreateFood)
        {
            ifAniEndCreateFood = false;
            CreateFood();
        }
    }


    void SetChopstickBool()
    {
        ifCanDo = true;

        AimThrow.ifCanMove = true;
        AimThrow.ifStartMove = true;
        
    }


    void Update()
    {
        
        if(Input.GetMouseButtonDown(0) && ifGaming)
        {
            AimThrow._self.StartAim();
        }
        // Requiring ifCanDo and then clearing it lets each food be released once; a press still
        // starts aiming without it.
        if(Input.GetMouseButtonUp(0) && ifGaming && ifCanDo)
        {
            AimThrow._self.StopAim();
            ifCanDo = false;
            AimThrow.ifCanMove = false;
        }




    }


    public void GameWin()
    {
        LvComplete._self.GameWin();
    }


    public void ClearFood()
    {
        if(nowFood)
        {
            Destroy(nowFood.gameObject);
        }

    }

    public void ClearLevel()
    {
        if(playingGame)
        {
            Destroy(playingGame);
            ClearFood();
        }

    }


    public void CreateLevel(int _lv)
    {
        ResetLevelData();


        //乱序
        print("生成第"+_lv+"关");
        // _lv changes here from play position to prefab number, for example 1 becomes 51.
        _lv = LvInfo.lvArray[_lv-1];
        

        GameObject _l = Instantiate((GameObject)Resources.Load("Prefabs/Lv/Lv"+_lv),Vector3.zero,Quaternion.identity);
        _l.SetActive(true);
        playingGame = _l;


    }

    void ResetLevelData()
    {
        FoodNameA = new string[]{"Egg","Sausage","Toast"};
        FoodSize = 1f;
        DropLimit = new Vector2(-1,1);
        ifStayCanWin = true;
        stayTimeToWin = 1;
        failHintCount = 0;
        // Near the ad limit the count is pulled back by 5: 17 becomes 12 because 3 left is below
        // 5, while 10 stays. The clamp keeps it at 0 or more.
        if(fail_times_Ad-failADCount<5)
        {
            failADCount -=5;
        }
            failADCount = Mathf.Max(failADCount,0);
    }
}
