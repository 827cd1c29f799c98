/*
 * Pulses the object's size. baseint shrinks by transfrom each frame until the x scale reaches
 * smallest, then grows until it reaches bigest. The factor is applied to the x and y scale
 * captured in Start, and z is fixed at 1.
 */
using UnityEngine;

public class Title : MonoBehaviour {
	bool big;
	public float bigest;
	public float smallest;
	public float transfrom;
	public float fx;
	public float fy;
	public float baseint;
	
	void Start () {
		baseint = 1;
		fx = transform.localScale.x;
		fy = transform.localScale.y;
		big = true;
	}
	
	void Update () {
		if (big) {
			baseint = baseint - transfrom;
			transform.localScale = new Vector3(fx * baseint,fy * baseint,1);
			// The limits are compared with the actual x scale, not with baseint, so smallest and
			// bigest are in the object's scale units.
			if (transform.localScale.x <= smallest) {
			big = false;
			}
		} else {
			baseint = baseint + transfrom;
			transform.localScale = new Vector3(fx * baseint,fy * baseint,1);
			if (transform.localScale.x >= bigest) {
			big = true;
			}
		}
	}
}
