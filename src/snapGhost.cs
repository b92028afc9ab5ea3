/*
 * Component whose Start and Update methods have empty bodies.
 */
using UnityEngine;

public class snapGhost : MonoBehaviour {
	void Start () {

	}

	void Update () {

	}
}
