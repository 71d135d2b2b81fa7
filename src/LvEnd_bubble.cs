using UnityEngine;

/// <summary>
/// Reports only the first collision with a layer 9 object to LvEnd.
/// </summary>
public class LvEnd_bubble : MonoBehaviour
{
    private bool ifFirst;
    // Start is called before the first frame update
    void Start()
    {
        ifFirst = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter(Collision collision)
    {
        // ifFirst blocks repeated calls when the same object bounces or others hit later.
        if(ifFirst && collision.gameObject.layer == 9)
        {
            ifFirst = false;
            LvEnd._self.GoAlert();
        }
    }

}
