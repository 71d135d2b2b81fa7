using UnityEngine;
using UnityEngine.Rendering;

public class PostProcessingCtr : MonoBehaviour
{
    private Volume _volume;
    bool ifFirst;
    // Start is called before the first frame update
    void Start()
    {
        _volume = GetComponent<Volume>();
        _volume.enabled = false;
        ifFirst = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps the post-processing volume on only while a game is running.
        if(_volume.enabled != MainCtrl.ifGaming)
        {
            _volume.enabled = MainCtrl.ifGaming;
        }
    }
}
