/*
 * Keeps one music object alive across scene loads. Later copies pass over their clip and volume,
 * then destroy themselves.
 */
using UnityEngine;

public class MusicContinue : MonoBehaviour
{
    private static MusicContinue instance;

    public static MusicContinue Instance { get { return instance; } }
    
    void Awake()
    {
        if (instance != null && instance != this)
        {
            // Playback restarts only for a different clip, so the same track continues without a
            // break.
            if (instance.GetComponent<AudioSource>().clip != GetComponent<AudioSource>().clip)
            {
                instance.GetComponent<AudioSource>().clip = GetComponent<AudioSource>().clip;
                instance.GetComponent<AudioSource>().volume = GetComponent<AudioSource>().volume;
                instance.GetComponent<AudioSource>().Play();
            }
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
            GetComponent<AudioSource>().Play();
            DontDestroyOnLoad(this.gameObject);
        }
    }
}
