/*
 * Fades an AudioSource in from silence to its configured volume, but only when an object named
 * Intro exists at Start.
 */
using UnityEngine;

public class SlowLouder : MonoBehaviour
{
    private bool Active;
    private float speed;
    private AudioSource aud;
    private float normalVolume;
    private float vol;
    void Start()
    {
        speed = 0.015f;
        aud = GetComponent<AudioSource>();
        if (GameObject.Find("Intro") != null)
        {
            // Если мы стартуем с интро-заставки, то по тихоньку добавляем звука
            normalVolume = aud.volume;
            aud.volume = 0f;
            vol = 0f;
            Active = true;
        }
    }
    void Update()
    {
        if (Active)
        {
            // Rises by 0.015 per second, so a target volume of 0.6 takes 40 seconds to reach.
            vol += speed * Time.deltaTime;
            // A target of zero ends the fade on the first frame.
            if (vol >= normalVolume)
            {
                aud.volume = normalVolume;
                Active = false;
            }
            else
                aud.volume = vol;
        }
    }
}
