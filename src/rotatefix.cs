/*
 * Turns the object one degree per frame about its negative z axis, so the spin rate depends on
 * frame rate.
 */
using UnityEngine;

public class rotatefix : MonoBehaviour {
	void Update () {
        transform.Rotate(Vector3.back);
    }
}
