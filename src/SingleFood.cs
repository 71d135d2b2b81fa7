/*
 * Drives one piece of food: it hangs on a CharacterJoint until setLive frees it, then Update
 * watches it each frame. If its base leaves twice the camera's half-extents, it is destroyed with
 * an effect and, while MainCtrl.ifGaming, replaced either at once or via
 * MainCtrl.ifAniEndCreateFood. Once freed, CheckWin times how long the base stays nearly still,
 * then either wins the level or respawns the food, depending on MainCtrl.ifStayCanWin.
 */
using UnityEngine;
using DG.Tweening;
public class SingleFood : MonoBehaviour
{
    public GameObject _base;
    public Rigidbody baseRigi;
    public SkinnedMeshRenderer skinMesh;

    private float v0time;
    private bool ifFoodFree;
    private bool needCheck;

    AudioSource sfx;
    private float dropTimeCount;
    // Start is called before the first frame update
    void Start()
    {
        baseRigi = _base.GetComponent<Rigidbody>();
        v0time = 0;
        ifFoodFree = false;
        sfx = GetComponent<AudioSource>();
        dropTimeCount = 0;
    }

    public void SetDone()
    {
        //生成动画后设置食物自由下落
        
        Rigidbody[] foods = GetComponentsInChildren<Rigidbody>();
        // This includes any Rigidbody on this object itself, not only on its children.
        foreach(Rigidbody _f in foods)
        {
            _f.isKinematic = false;
        }
    }
    public void setLive()
    {
        dropTimeCount = 0;
        needCheck = true;
        // Removing the joint detaches the base, so gravity and the added velocity act on it.
        Destroy(_base.GetComponent<CharacterJoint>());
        baseRigi.isKinematic = false;
        ifFoodFree = true;
        baseRigi.velocity += new Vector3(0, -0.1f, 0);//加一个向下的速度，让卡旋转的鲜果掉下来
    }
    // Update is called once per frame
    void Update()
    {
        dropTimeCount += Time.deltaTime; 

        if (Mathf.Abs(baseRigi.transform.position.y) > GameCameraSet._H_half * 2 ||
            Mathf.Abs(baseRigi.transform.position.x) > GameCameraSet._W_half * 2  )
        {
            FoodDisapearVfx();
            
            Destroy(gameObject);
            MainCtrl.nowFood = null;
            if (MainCtrl.ifGaming)
            {
                // The timer counts from setLive, or from Start before that; food lost within half
                // a second sets the flag instead of spawning now.
                if (dropTimeCount > .5f)
                {
                    MainCtrl.ifAniEndCreateFood = false;
                    MainCtrl._self.CreateFood();

                }
                else {
                    MainCtrl.ifAniEndCreateFood = true;
                }
            }
            
        }
        
        if (needCheck)
        {
            CheckWin();
        }
    }

    private void CheckWin()
    {
        // This runs before this frame's timer update, so the win fires on the frame after v0time
        // passes the limit.
        if (v0time > MainCtrl.stayTimeToWin && ifFoodFree)
        {
            if (MainCtrl.ifStayCanWin)
            {
                print("停下来过关");
                MainCtrl._self.GameWin();
                needCheck = false;
            }
            else
            {
                FoodDisapearVfx();
                Destroy(gameObject);
                MainCtrl.foodCreated = false;
                MainCtrl.nowFood = null;
                if (MainCtrl.ifGaming)
                {
                    MainCtrl._self.CreateFood();
                }
            }
        }

        // A squared speed under 0.05 means a speed below about 0.22 units per second.
        if (baseRigi.velocity.sqrMagnitude < 0.05f && ifFoodFree)
        {
            v0time += Time.deltaTime;
        }
        else
        {
            v0time = 0;
        }

    }
    public void PlaySound()
    {
        if (!sfx.isPlaying)
        {
            sfx.Play(); 
        }
    }
    public void FoodDisapearVfx()
    {
        MainCtrl._self.disapearVFX.SetActive(true);
        MainCtrl._self.disapearVFX.transform.position = baseRigi.position;
        MainCtrl._self.disapearVFX.GetComponent<Animator>().SetTrigger("boom");
        MainCtrl._self.disapearVFX.GetComponent<AudioSource>().Play();
    }

}
