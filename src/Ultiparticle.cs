/*
 * Destroys its own GameObject about one second after Start, using ten waits of 0.1 s each.
 */
using UnityEngine;
using System.Collections;

public class Ultiparticle : MonoBehaviour {
	public ParticleSystem.Particle E1;
	public ParticleSystem.Particle E2;
	public ParticleSystem.Particle E3;

	void Start () {
        StartCoroutine(wait());
    }
    IEnumerator wait() {
		int i = 1;
		while(i <= 10) {
			yield return new WaitForSeconds (0.1f);
			i++;
        }
		Destroy (this.gameObject);
    }
}
