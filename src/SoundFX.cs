/*
 * Plays an impact sound whose volume grows with collision speed.
 */
using System;
using UnityEngine;
using UObject = UnityEngine.Object;

[Serializable]
public class SoundFX : MonoBehaviour
{
    public virtual void OnCollisionEnter(Collision collision)
    {
        // Takes the largest signed component of the relative velocity, not its magnitude.
        // Negative-only impacts therefore stay quiet.
        curVelocity = collision.relativeVelocity.x;
        if (!(collision.relativeVelocity.y <= curVelocity))
        {
            curVelocity = collision.relativeVelocity.y;
        }

        if (!(collision.relativeVelocity.z <= curVelocity))
        {
            curVelocity = collision.relativeVelocity.z;
        }

        float volume;
        if (!(curVelocity <= impactLimit))
        {
            // A speed of 3 gives a volume of 0.6. With defaultVolume set to 0.5, it is capped to
            // 0.5. A defaultVolume of zero means no cap.
            volume = curVelocity / 5;
            if (defaultVolume != 0 && !(volume <= defaultVolume))
                volume = defaultVolume;
            GetComponent<AudioSource>().volume = volume;
            GetComponent<AudioSource>().clip = sfx;
            GetComponent<AudioSource>().Play();
        }
    }

    public float impactLimit;

    public AudioClip sfx;

    private float curVelocity;

    public float defaultVolume;
}
