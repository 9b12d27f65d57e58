/*
 * Runs a flying enemy that is reused rather than destroyed. It moves along x by speedMove each
 * physics step; past x -17, or on touching a Destroy object, OnDestroyThis deactivates it and
 * restores its starting values. Player attacks call OnGotHit, which plays death effects, makes it
 * fall and may drop a red diamond.
 */
using UnityEngine;

public class EnemyAirController : BaseBehaviour
{
    public float speedMove;
    public int damageWhenHit;
    public int score;
    public GameObject redDiamond;

    GameObject gameManager, graphic;
    AudioController audioController;
    GameController gameController;
    ParticleManager particleManager;
    Vector3 resetPos = Vector3.zero;

    Animator anim;
    bool diamondCreated;

    void Awake()
    {
        gameManager = GameObject.FindGameObjectWithTag("Manager");
        gameController = gameManager.GetComponent<GameController>();
        audioController = GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioController>();
        particleManager = GameObject.FindGameObjectWithTag("Particles").GetComponent<ParticleManager>();

        graphic = transform.FindChild("Graphic").gameObject;
        anim = graphic.GetComponent<Animator>();
    }

    void FixedUpdate()
    {
        if (transform.position.x > -17f)
        {
            transform.Translate(speedMove * time.timeScale, 0f, 0f);
        }
        else
        {
            OnDestroyThis();
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Melee" || other.tag == "Slash" ||
            other.tag == "Spin" || other.tag == "Blast" ||
            other.tag == "Bubble" || other.tag == "Summon")
        {            
            OnGotHit();
        }

        // Only an object still tagged Enemies hurts the player. Retagging it at once means one
        // contact deals damage once, and an enemy already untagged by OnGotHit deals none.
        if (tag == "Enemies" && other.tag == "Arachno" && !gameController.isSpinning)
        {
            if (tag == "Enemies") tag = "Untagged";
            GameObject player = GameObject.FindGameObjectWithTag("Arachno");
            player.GetComponent<ArachnoController>().OnPlayerGotHit(damageWhenHit);
        }

        if (other.tag == "Destroy")
        {
            OnDestroyThis();
        }
    }

    /// <summary>
    /// Kondisi ketika enemy terkena
    /// </summary>
    public void OnGotHit()
    {
        audioController.OnEnemyAirDieAudio();
        anim.SetTrigger("die");
        // A positive speed sends the dying enemy right instead of left, and gravityScale 1 lets it
        // fall.
        speedMove = Random.Range(0.1f, 0.2f);
        time.rigidbody2D.gravityScale = 1;

        // rand is 1 to 11, and 6 to 11 drop a diamond, a 6 in 11 chance. The drop happens at most
        // once until OnDestroyThis clears diamondCreated.
        int rand = Random.Range(1, 12);
        if (rand > 5 && !diamondCreated)
        {
            Instantiate(redDiamond, new Vector3(transform.position.x, transform.position.y, 0f),
                redDiamond.transform.rotation);
            diamondCreated = true;
        }

        particleManager.PlayExplosion(transform.position);
        if (tag == "Enemies") tag = "Untagged";
    }

    /// <summary>
    /// Kondisi ketika enemy dihancurkan
    /// </summary>
    public void OnDestroyThis()
    {
        gameObject.SetActive(false);
        transform.position = resetPos;
        // -0.25 is the leftward speed every recycled enemy starts with, whatever value it had
        // before.
        speedMove = -0.25f;
        time.rigidbody2D.gravityScale = 0;
        tag = "Enemies";
        diamondCreated = false;
    }
}
