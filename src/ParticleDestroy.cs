/*
 * Removes its game object 1.5 seconds after it starts.
 */
using UnityEngine;

public class ParticleDestroy : MonoBehaviour {
    void Start () {
        Destroy(this.gameObject, 1.5f);
    }
}
