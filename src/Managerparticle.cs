/*
 * Spawns a new copy of one of two particle prefabs each time the matching public method is called.
 */
using UnityEngine;

public class Managerparticle : MonoBehaviour
{
    public GameObject prefabParticle,prefabParticle2;
  
    public void onClickAddParticle()
    {
        Instantiate(prefabParticle);       
    }
    public void onClickAddParticle2()
    {
        Instantiate(prefabParticle2);
    }
}
