/*
 * Plays the assigned clip at this object's position when a collision's relative speed exceeds 6.
 */
using UnityEngine;

public class collSounds : MonoBehaviour {

    public AudioClip collSound;

    void OnCollisionEnter(Collision C)
    {
        if (C.relativeVelocity.magnitude > 6)
        {
            AudioSource.PlayClipAtPoint(collSound, transform.position);
        }
    }

}
