/*
 * Tags a ball object and holds a count of targets it has hit, starting at zero.
 */
using UnityEngine;

public class CKBall : MonoBehaviour {

	public int NumTargetsHit = 0;
}
