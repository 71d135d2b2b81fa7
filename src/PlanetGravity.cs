/*
 * While a layer-9 body stays in this trigger, this turns off its gravity and pulls it toward this
 * object with gravity×mass/distance²: gravity 10, mass 2 and 2 units away give 5.
 */
using UnityEngine;

public class PlanetGravity : MonoBehaviour
{

    public float gravity;

    void OnTriggerStay(Collider other) 
    {

        if(other.gameObject.layer == 9)
        {
            other.gameObject.GetComponent<Rigidbody>().useGravity = false;
            Vector3 _target = (transform.position - other.gameObject.transform.position).normalized * gravity * other.gameObject.GetComponent<Rigidbody>().mass/(other.gameObject.transform.position - transform.position).sqrMagnitude;
            other.gameObject.GetComponent<Rigidbody>().AddForce(_target);
        }
    }

}
