/*
 * Deals damageWhenHit, 30 when left at zero, to each object tagged Arachno that enters this
 * trigger.
 */
using UnityEngine;

public class BossWeaponExplodeControl : MonoBehaviour
{
    public float damageWhenHit;

	void Start () 
    {
        if(damageWhenHit == 0) 
            damageWhenHit = 30f;
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Arachno")
        {
            other.gameObject.GetComponent<ArachnoController>().OnPlayerGotHit(damageWhenHit);
        }
    }
}
