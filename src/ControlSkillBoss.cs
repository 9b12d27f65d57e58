/*
 * A boss-skill projectile that slides left until x reaches -10 and reacts to what it touches. On
 * OnDestroySelf it leaves childS behind if that is set.
 */
using UnityEngine;

public class ControlSkillBoss : MonoBehaviour
{
    public GameObject graphicSkill;
    public GameObject graphicEnd;
    public GameObject childS;

    // Use this for initialization
    void Start()
    {
        graphicSkill.SetActive(true);
        graphicEnd.SetActive(false);
    }

    void FixedUpdate()
    {
        if(transform.position.x > -10f)
        {
            transform.Translate(-0.1f, 0, 0);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Melee or ranged hits switch to the end graphic, and a ranged hit also removes the
        // projectile that struck. A rotate contact removes this skill at once, and the player
        // receives OnGetEnemy.
        if(other.tag == "mele")
        {
            OnCreateEndSkill();
        }
        else if (other.tag == "ranger")
        {
            other.SendMessage("OnDestroySelf");
            OnCreateEndSkill();
        }
        else if(other.tag == "rotate")
        {
            Destroy(gameObject);
        }
        else if (other.tag == "player")
        {
            other.SendMessage("OnGetEnemy");
        }
    }

    void OnCreateEndSkill()
    {
        graphicSkill.SetActive(false);
        graphicEnd.SetActive(true);
        graphicEnd.SendMessage("OnReturnTime");
    }

    void OnDestroySelf()
    {
        if (childS)
        {
            // Destroy takes effect at the end of the frame, so the position used for childS
            // afterwards is still valid.
            Destroy(gameObject);
            Instantiate(childS, transform.position, childS.transform.rotation);
        }
        else
        {
            Destroy(gameObject);
        }
    }

}
