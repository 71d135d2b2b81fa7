/*
 * Hands each layer-9 body entering this trigger to needleCtr, but only when _type is "end".
 */
using UnityEngine;

public class NeedleCollider : MonoBehaviour
{
    public string _type;
    public Needle needleCtr;


    void OnTriggerEnter(Collider other) {

        if(_type == "end" && other.gameObject.layer == 9)
        {
            needleCtr.NeedleEndTrigger(other.GetComponent<Rigidbody>());
        }

    }



}
