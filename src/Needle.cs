/*
 * Pins layer-9 bodies to the needle tip; Start turns off stay-to-win, and each newly listed body
 * gets a HingeJoint to this Rigidbody.
 */
using System.Collections.Generic;
using UnityEngine;

public class Needle : MonoBehaviour
{

    public GameObject needleEnd;

    public List<Rigidbody> needleTargetList = new List<Rigidbody>();

    void Start() 
    {
        MainCtrl.ifStayCanWin = false;
    }

    public void NeedleEndTrigger(Rigidbody _target)
    {
        if(!needleTargetList.Contains(_target))
        {
            needleTargetList.Add(_target);
            _target.gameObject.AddComponent<HingeJoint>();
            HingeJoint _jt = _target.gameObject.GetComponent<HingeJoint>();
            _jt.connectedBody = GetComponent<Rigidbody>();
            // HingeJoint axis and anchor are in the body's local space, so the needle's up and tip
            // are converted into it.
            _jt.axis = _target.transform.InverseTransformVector(transform.TransformVector(Vector3.up));
            _jt.anchor = _target.transform.InverseTransformPoint(needleEnd.transform.position);
            
        }
    }


}
