using UnityEngine;
using DG.Tweening;

/// <summary>
/// Level 49: a laser that turns on and off in turn every laserTime seconds; lv49_laserDestroyer
/// reads ifLaser.
/// </summary>
public class Lv49 : MonoBehaviour
{
    public bool ifLaser;
    public GameObject laser;//激光
    public float laserTime;//开关间隔

    private float _time;

    // Start is called before the first frame update
    void Start()
    {
        _time = 0;
        ifLaser = false;
        laser.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        _time += Time.deltaTime;
        if(_time > laserTime)
        {
            _time = 0;
            ifLaser = !ifLaser;
            laser.SetActive(ifLaser);
        }
    }

    /// <summary>
    /// The touched part shrinks away; removing the food is left to the laser's exit and SingleFood.
    /// </summary>
    public void FoodDestroy(Rigidbody part)
    {
        part.GetComponentInParent<SingleFood>().FoodDisapearVfx();
        part.transform.DOScale(0f, 0.3f);
    }
}
