/*
 * Moves a held food item with the mouse while the player aims, then releases it. StartAim spawns a
 * random food prefab at dftHeight and joins its _base CharacterJoint to movePoint. It then starts
 * OnPlayerAim, which each frame puts movePoint under the mouse and this object at half that
 * height. StopAim must follow a StartAim: it stops the coroutine, calls setLive on the newest
 * spawned food and parks this object at hidePosition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Aim : MonoBehaviour
{
    public static Aim _self;

    public float dftHeight = 50f;
    public float dftDishWidth = 10f;
    private Vector3 hidePosition = new Vector3(128f,0f,0f);

    public Rigidbody movePoint;//跟随鼠标的力点。

    private bool isAiming;

    List<SingleFood> FoodList = new List<SingleFood>();
    void Awake() {
        _self = this;
        transform.position = hidePosition;
        // Overrides any Inspector value, so the spawn and aim height is always 50.
        dftHeight = 50f;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    public void StartAim()
    {
        Debug.Log("开始瞄准");
        isAiming = true;

        CreateFood();

        _self.StartCoroutine("OnPlayerAim");
    }
    public void StopAim()
    {
        Debug.Log("停止瞄准");
        isAiming = false;

        _self.StopCoroutine("OnPlayerAim");

        DropFood();

        

        transform.position = hidePosition;
    }
    
    
    //PlayerAim
    IEnumerator OnPlayerAim()
    {
        
        Vector3 _dropPos = new Vector3(0f,dftHeight,0f);
        while(isAiming)
        {
            _dropPos.y = dftHeight;

            // The screen centre maps to x 0, and with dftDishWidth 10 the right edge gives 5.
            // Mouse y at a quarter of the screen gives z 0, and the top edge gives 15.
            _dropPos.x = ((Input.mousePosition.x/Screen.width) - 0.5f)*dftDishWidth;
            _dropPos.z = ((Input.mousePosition.y/Screen.height) - 0.25f)*dftDishWidth*2f;

            movePoint.transform.position = _dropPos;
            _dropPos.y = dftHeight/2;
            transform.position = _dropPos;
            yield return 0;
        }
    }


    void CreateFood()
    {
        
        Vector3 _createPos = new Vector3(0f,dftHeight,0f);

        GameObject _newFood = Instantiate((GameObject)Resources.Load("Prefabs/Foods/"+MainCtrl.FoodNameA[Random.Range(0,MainCtrl.FoodNameA.Length)]), _createPos, Quaternion.identity);
        FoodList.Add(_newFood.GetComponent<SingleFood>());
        MainCtrl.nowFood = _newFood.GetComponent<SingleFood>();
        movePoint.transform.position = MainCtrl.nowFood.transform.position;
        MainCtrl.nowFood._base.GetComponent<CharacterJoint>().connectedBody = movePoint;
    }
    void DropFood()
    {
        FoodList[FoodList.Count-1].setLive();
    }




}
