/*
 * Gives the hero one of five character materials at random on Start; the integer Random.Range(1,
 * 6) returns 1 to 5.
 */
using UnityEngine;

public class randomskin : MonoBehaviour {
	public Renderer heromet;

    void Start() {
		heromet.sharedMaterial = Resources.Load ("player/FBX/Materials/Character_Texture_" + Random.Range (1, 6)) as Material;
	}
}
