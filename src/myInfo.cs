/*
 * Holds a block's type number, written out by playerCtrl's save.
 */
using UnityEngine;

public class myInfo : MonoBehaviour {

    public int blockType;
	
}
