using UnityEngine;

/// <summary>
/// Counts a letter as gone when it leaves the trigger named "border".
/// </summary>
public class LvEnd_char : MonoBehaviour
{
    public bool ifOut;
    // Start is called before the first frame update
    void Start()
    {
        ifOut = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Matches by object name, so the border collider must be named exactly "border". A letter counts
    /// once, on its first exit.
    /// </summary>
    private void OnTriggerExit(Collider other) {
        if(other.name == "border" && !ifOut)
        {
            ifOut = true;
            print("out");
            LvEnd._self.CharOut();

        }


    }


}
