/*
 * Pushes the Rigidbody of each collider staying in this trigger with the constant wind force on
 * every physics step.
 */
using UnityEngine;

public class WindField : MonoBehaviour
{
    public Vector3 wind = new Vector3(0,0,0);
    void OnTriggerStay(Collider _other)
    {
        if (wind != null || wind != new Vector3(0, 0, 0))
        {
            _other.GetComponent<Rigidbody>().AddForce(wind);
        }
    }
    
}
