/*
 * Caches this object's Animator component when the scene starts.
 */
using UnityEngine;

public class blockGuy : MonoBehaviour
{
    Animator Anim;

	void Start () {

        Anim = GetComponent<Animator>();
	}
}
