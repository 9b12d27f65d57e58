/*
 * Runs a ground enemy that is reused rather than destroyed. Each physics step it checks two ground
 * probes to feed the animator and moves along x by speed. Past x -17, or on touching a Destroy
 * object, OnDestroyThis deactivates and resets it. Player attacks call OnGotHit, which untags it,
 * plays death effects, slows it and may drop a blue diamond; OnSetSpeed lets other code change its
 * speed.
 */
using UnityEngine;

public class EnemyLandController : BaseBehaviour
{
    public float speed;
    public int score;
    public int damageWhenHit;
    public GameObject blueDiamond;

    public Transform groundCheck;
    public Transform groundCheck2;
    public LayerMask whatIsGround;

    GameObject gameManager, graphic;
    AudioController audioController;
    Rigidbody2D rigidBody;
    GameController gameController;
    ParticleManager particleManager;
    Vector3 resetPos = Vector3.zero;

    Animator animator;
    bool isPaused;
    bool grounded, grounded1, grounded2;
    bool diamondCreated;
    /// <summary>
    /// Radius, in world units, of each circle probed under groundCheck and groundCheck2.
    /// </summary>
    float groundRadius = 0.15f;

    void Awake()
    {        
        graphic = transform.FindChild("Graphic").gameObject;
        animator = graphic.GetComponent<Animator>();
        rigidBody = GetComponent<Rigidbody2D>();
        gameManager = GameObject.FindGameObjectWithTag("Manager");
        gameController = gameManager.GetComponent<GameController>();
        audioController = GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioController>();
        particleManager = GameObject.FindGameObjectWithTag("Particles").GetComponent<ParticleManager>();
        
    }

    void FixedUpdate()
    {
        grounded1 = Physics2D.OverlapCircle(groundCheck.position, groundRadius, whatIsGround);
        grounded2 = Physics2D.OverlapCircle(groundCheck2.position, groundRadius, whatIsGround);

        // The enemy counts as grounded if either circle overlaps a collider on the whatIsGround
        // layers.
        if (grounded1 || grounded2)
        {
            grounded = true;
        }
        else
        {
            grounded = false;
        }
        animator.SetBool("Ground", grounded);
        animator.SetFloat("vSpeed", rigidBody.velocity.y);
        
        if (transform.position.x > -17f)
        {
            transform.Translate(speed * time.timeScale, 0f, 0f);
        }
        else
        {
            OnDestroyThis();
        }
    }
    
    /// <summary>
    /// Kondisi ketika enemy terkena
    /// </summary>
    public void OnGotHit()
    {
        if (tag == "Enemies") tag = "Untagged";
        audioController.OnEnemyLandDieAudio();
        animator.SetTrigger("die");
        // A hit enemy keeps moving left at 0.18 per step, slower than the 0.25 it is reset to.
        speed = -0.18f;
        // The range is 1 to 11, so a drop has a 6 in 11 chance. It happens at most once per
        // activation; OnDestroyThis resets diamondCreated.
        int rand = Random.Range(1, 12);
        if (rand > 5 && !diamondCreated)
        {
            Instantiate(blueDiamond, new Vector3(transform.position.x, transform.position.y, 0f),
                blueDiamond.transform.rotation);
            diamondCreated = true;
        }
        particleManager.PlayBloodHeavy(transform.position);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Melee" || other.tag == "Slash" ||
            other.tag == "Spin" || other.tag == "Blast" ||
            other.tag == "Bubble" || other.tag == "Summon")
        {            
            OnGotHit();
        }

        // Contact hurts the player only while the enemy is tagged Enemies and the player is not
        // spinning. The tag is dropped at once so the same enemy cannot hit twice.
        if (tag == "Enemies" && other.tag == "Arachno" && !gameController.isSpinning)
        {
            if(tag == "Enemies") tag = "Untagged";
            GameObject player = GameObject.FindGameObjectWithTag("Arachno");
            player.GetComponent<ArachnoController>().OnPlayerGotHit(damageWhenHit);
        }

        if(other.tag == "Destroy")
        {
            OnDestroyThis();
        }
    }

    /// <summary>
    /// Kondisi ketika Enemy Dihancurkan
    /// </summary>
    public void OnDestroyThis()
    {
        gameObject.SetActive(false);
        tag = "Enemies";
        // Overrides any speed set through OnSetSpeed, so a caller wanting another speed must set
        // it again after each reuse.
        speed = -0.25f;
        transform.position = resetPos;        
        diamondCreated = false;
    }

    /// <summary>
    /// Kondisi untuk mengeset kecepatan Enemy
    /// </summary>
    /// <param name="_speed"></param>
    public void OnSetSpeed(float _speed) { speed = _speed; }
}
