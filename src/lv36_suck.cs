using UnityEngine;

public class lv36_suck : MonoBehaviour
{
    Vector3 _force;
    public float forcePower;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.layer == 9)
        {
            // The pull grows with distance from the centre. Depth is scaled by 0.08, so an offset
            // of (2,0,5) gives (2,0,0.4) × forcePower.
            _force = transform.position - other.GetComponent<Rigidbody>().transform.position;
            _force.z *= 0.08f;
            other.GetComponent<Rigidbody>().AddForce(_force*forcePower);
        }
    }
}
