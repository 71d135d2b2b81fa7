/*
 * Laser trigger for level 49: while _lv49Ctr.ifLaser is set, food on layer 9 that enters is passed
 * to FoodDestroy, and the laser sound plays.
 */
using UnityEngine;

public class lv49_laserDestroyer : MonoBehaviour
{
    AudioSource _laserSfx;
    public Lv49 _lv49Ctr;
    public WinZone _winZone;
    void Start()
    {
        _laserSfx = GetComponent<AudioSource>();
        
    }

    void OnTriggerExit(Collider _col)
    {
        if (_col.gameObject.layer == 9 && _lv49Ctr.ifLaser)
        {
            // Food leaving the laser has its base moved to (0, 100, 0).
            _col.gameObject.GetComponentInParent<SingleFood>().baseRigi.transform.position = new Vector3(0, 100, 0);
        }
    }
    void OnTriggerEnter(Collider _col)
    {
        if (_col.gameObject.layer == 9 && _lv49Ctr.ifLaser)
        {
            _lv49Ctr.FoodDestroy(_col.GetComponent<Rigidbody>());
            if (!_laserSfx.isPlaying)
            {
                _laserSfx.Play();
            }
           
        }
    }
}
