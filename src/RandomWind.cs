/*
 * Drives wind-blown decorative objects and pushes physics bodies with the same wind. Start spawns
 * objCount copies of flyingObj under this transform. It also starts a tween chain that keeps
 * moving windSpeed to new random values between minSpeed and maxSpeed. Update drifts each copy by
 * windSpeed scaled by its depth and wraps it around the view; OnTriggerStay applies the sideways
 * part to layer 9 and 11 bodies.
 */
using UnityEngine;
using DG.Tweening;


public class RandomWind : MonoBehaviour
{
    public GameObject flyingObj;

    public int objCount;
    public float windStr;//给物体的风力

    public GameObject[] objArray;
    public Vector3 rotation = new Vector3(0,0,0); 

    public Vector3 maxSpeed;
    public Vector3 minSpeed;
    public float changeTime;

    Vector3 windSpeed;
    Vector3 _pos;
    Vector3 _startPos = new Vector3(0,0,0);
    Vector3 _windPower;

    // Start is called before the first frame update
    void Start()
    {

        if(changeTime == 0f)
        {
            changeTime = 2f;
        }


        objArray = new GameObject[objCount];

        windSpeed = maxSpeed;

        for (int g=0; g<objCount;g++)
        {
            //设置生成范围
            _startPos = new Vector3(Random.value*5f, Random.value*9f, (Random.value*Random.value*Random.value*2f)+0.3f);
            // z runs from 0.3 to 2.3, but the cubed random value keeps most copies near 0.3; z
            // sets both the scale and, in Update, the speed.
            GameObject _newObj = Instantiate(flyingObj,_startPos,Quaternion.identity,transform);
            _newObj.transform.localScale = new Vector3(_startPos.z,_startPos.z,_startPos.z);//体积随z值改变,产生视觉差
            objArray[g] = _newObj;
        }

        DG.Tweening.DOTween.To(()=> windSpeed, x=> windSpeed = x, SetNewSpeed(), 2).onComplete = ChangeAgain;

    }

    void ChangeAgain()
    {
        // Each later change lasts between changeTime and twice that, and chains into the next.
        DG.Tweening.DOTween.To(()=> windSpeed, x=> windSpeed = x, SetNewSpeed(), Random.value*changeTime+changeTime).SetEase(Ease.InOutExpo).onComplete = ChangeAgain;
    }

    Vector3 SetNewSpeed()
    {
        float _new = Random.value;
        // Values from 0.35 to 0.65 are redrawn, so the speed sits near one end; 0.8 gives min +
        // 0.8×(max−min).
        while (_new > 0.35f && _new < 0.65f)
        {
            _new = Random.value;// 不让生成0，并且平时趋近阴极，大写实性
        }
        return minSpeed+(maxSpeed - minSpeed)*_new;
    }

    // Update is called once per frame
    void Update()
    {
        for (int _j = 0;_j<objCount;_j++)
        {
            _pos = objArray[_j].transform.position;
            // Speed grows with z squared: a copy at z 2 moves four times windSpeed, and one at 0.5
            // a quarter of it.
            _pos += Time.deltaTime*windSpeed*_pos.z*_pos.z;

            // A copy leaving one side comes back at the other, since the full width or height is
            // added or subtracted.
            if(_pos.x<-GameCameraSet._W_half)
            {
                _pos.x += GameCameraSet._W_half*2f;
            }
            if(_pos.x>GameCameraSet._W_half)
            {
                _pos.x -= GameCameraSet._W_half*2f;
            }
            if(_pos.y<-GameCameraSet._H_half)
            {
                _pos.y += GameCameraSet._H_half*2f;
            }
            if(_pos.y>GameCameraSet._H_half)
            {
                _pos.y -= GameCameraSet._H_half*2f;
            }

            objArray[_j].transform.position = _pos;
            objArray[_j].transform.Rotate(rotation*Time.deltaTime*_pos.z);
        }
    }

    private void OnTriggerStay(Collider other) 
    {
        if(other.gameObject.layer == 9 || other.gameObject.layer == 11)
        {
            _windPower = windSpeed;
            _windPower.y = 0f;
            _windPower.x *=windStr;
            // Layers 9 and 11 are pushed sideways only, by the wind's x times windStr.
            other.attachedRigidbody.AddForce(_windPower);
        }
    }

}
