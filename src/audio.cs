/*
 * Plays the attached AudioSource once when the object starts.
 */
using UnityEngine;

public class audio : MonoBehaviour
{
    AudioSource audios;
    void Start()
    {
        audios = GetComponent<AudioSource>();
        audios.Play();
    }

    
    void Update()
    {
        
    }
}
