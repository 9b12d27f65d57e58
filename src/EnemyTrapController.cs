/*
 * Moves a trap along x each physics step and damages the player once per activation. Past x -17,
 * or on touching a Destroy object, it is deactivated and reset for reuse.
 */
using UnityEngine;

public class EnemyTrapController : BaseBehaviour
{
    public float speed;
    public int damageWhenHit;

    GameObject gameManager, graphic;
    GameController gameController;
    AudioController audioController;
    Vector3 resetPos = Vector3.zero;

    Animator anim;

    void Awake()
    {
        gameManager = GameObject.FindGameObjectWithTag("Manager");
        gameController = gameManager.GetComponent<GameController>();
        audioController = GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioController>();

        graphic = transform.FindChild("Graphic").gameObject;
        anim = graphic.GetComponent<Animator>();
    }

    void FixedUpdate()
    {
        if (transform.position.x > -17f)
        {
            transform.Translate(speed * time.timeScale, 0f, 0f);
        }
        else
        {
            OnDestroyThis();
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (tag == "Trap" && other.tag == "Arachno" && !gameController.isSpinning)
        {
            // Switching from Trap to Untagged blocks further damage until OnDestroyThis restores
            // the tag.
            if (tag == "Trap") tag = "Untagged";
            GameObject player = GameObject.FindGameObjectWithTag("Arachno");
            player.GetComponent<ArachnoController>().OnPlayerGotHit(damageWhenHit);
        }

        if (other.tag == "Destroy")
        {
            OnDestroyThis();
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        // While overlapping a CheckTrapLeft zone, the trap jumps 3 units right on every physics
        // step until it leaves the zone. CheckTrapRight pushes it left the same way.
        if (other.tag == "CheckTrapLeft")
        {
            transform.position = new Vector3(transform.position.x + 3, transform.position.y, transform.position.z);
        }

        if (other.tag == "CheckTrapRight")
        {
            transform.position = new Vector3(transform.position.x - 3, transform.position.y, transform.position.z);
        }
    }

    void OnDestroyThis()
    {
        gameObject.SetActive(false);
        transform.position = resetPos;
        tag = "Trap";
    }
}
