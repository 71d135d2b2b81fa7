/*
 * Plays this object's sound when a layer 9 object collides with it or enters it, limited by a
 * cooldown of cd seconds. Both handlers apply the same rule and share the _cd timer.
 */
using UnityEngine;

public class SoundObj : MonoBehaviour
{
    AudioSource _SFX;
    public float cd;//每多少秒允许触发一次音效
    private float _cd;
    // Start is called before the first frame update
    void Start()
    {
        _SFX = GetComponent<AudioSource>();
        // Starting _cd at cd lets the first hit play as soon as any frame time has passed.
        _cd = cd;
    }

    // Update is called once per frame
    void Update()
    {
        _cd += Time.deltaTime;
    }
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer == 9)
        {
            // A cd of 0 means no cooldown: the sound plays unless it is already playing. A
            // negative cd never plays, because the inner cd > 0 check fails.
            if (cd == 0)
            {
                if (!_SFX.isPlaying)
                {
                    _SFX.Play();
                }        
            }
            else { 
                if (_cd > cd)//达到音效cd时间
                {
                    if (cd > 0)
                    {
                        _SFX.Play();
                        _cd = 0;
                    }
                }
            }            
        }       

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 9)
        {
            
            if (cd == 0)
            {
                if (!_SFX.isPlaying)
                {
                    _SFX.Play();
                }
            }
            else
            {
                if (_cd > cd)//达到音效cd时间
                {
                    if (cd > 0)
                    {
                        _SFX.Play();
                        _cd = 0;
                    }
                }
            }
        }

    }
}
