/*
 * Wins the level when the current food stays inside this trigger for stayTimeToWin seconds. Start
 * sets MainCtrl.ifStayCanWin to false, so SingleFood's rest check respawns the food instead of
 * winning.
 */
using UnityEngine;

public class WinZone : MonoBehaviour
{
    private float v0time;
    public float stayTimeToWin;
    public bool ifFoodIn;
    private SingleFood _nowFood;
    int foodLayer = 9;
    // Start is called before the first frame update
    void Start()
    {
        foodLayer = 9;
        ifFoodIn = false;
        MainCtrl.ifStayCanWin = false;
        MainCtrl.stayTimeToWin = stayTimeToWin;
    }

    // Update is called once per frame
    void Update()
    {
        CheckWin();
    }
    private void CheckWin()
    {
        if (ifFoodIn)
        {
            v0time += Time.deltaTime;
        }
        else
        {
            v0time = 0;
        }
        if (v0time > stayTimeToWin)
        {
            // Time earned by a previous food does not count; the timer restarts instead.
            if (_nowFood == MainCtrl.nowFood)
            {
                print("区域内过关");
                MainCtrl._self.GameWin();
                
            }
            else
            {
                v0time = 0;
            }
            
        }
    }
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.layer == foodLayer)
        {
            ifFoodIn = true;
            // A new MainCtrl.nowFood restarts the timer from zero.
            if (_nowFood != MainCtrl.nowFood)
            {
                _nowFood = MainCtrl.nowFood;
                v0time = 0;
            }
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == foodLayer)

        {
            // Any food-layer collider leaving clears the flag, which resets the timer on the next
            // frame.
            ifFoodIn = false;
        }
    }
}
