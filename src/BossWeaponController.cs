/*
 * Moves a boss projectile left and destroys it once it passes x -15; a few projectiles also zigzag
 * vertically. Melee and Range hits raise a hit count, and Update explodes the projectile once the
 * count passes explodeHitLimit, while a Spin contact explodes it at once. The exploded flag lets
 * the explosion coroutine start only once. That coroutine shows the explosion child for half a
 * second, then destroys the object.
 */
using UnityEngine;
using System.Collections;

public class BossWeaponController : BaseBehaviour
{
    public GameObject miniSkill;
    public GameObject explosion;
    public float damageWhenHit;
    /// <summary>
    /// The count must exceed this value, so the default 3 needs four hits.
    /// </summary>
    public int explodeHitLimit = 3;
    public bool moveVertically;
    public bool isMovingDown;

    private Animator anim;
    private Transform explosionPos;
    private int countHit;
    private ParticleManager particleManager;
    private AudioController audioController;
    private GameController gameController;
    private bool exploded;

    void Awake()
    {
        anim = GetComponent<Animator>();
        particleManager = GameObject.FindGameObjectWithTag("Particles").GetComponent<ParticleManager>();
        audioController = GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioController>();
        gameController = GameObject.FindGameObjectWithTag("Manager").GetComponent<GameController>();
    }

	void Start ()
    {
        if (damageWhenHit == 0) damageWhenHit = 75f;
        explosionPos = explosion.transform;
        int random = Random.Range(0, 10);
        // random is 0 to 9, and only 8 or 9 turn on vertical movement, a 2 in 10 chance.
        if (random >= 8) moveVertically = true;

    }
	
	void FixedUpdate ()
    {
	    if(transform.position.x > -15f)
        {
            transform.Translate(-0.1f * time.timeScale, 0f, 0f);
        }
        else
        {
            Destroy(gameObject);
        }

        if (moveVertically)
        {
            // Climbs 0.06 per step to y 2.5, then falls to -4 and turns back.
            if (!isMovingDown)
            {
                if(transform.position.y < 2.5f)
                {
                    transform.Translate(0f, 0.06f * time.timeScale, 0f);
                }
                else
                {
                    isMovingDown = true;
                }
            }
            else
            {
                if(transform.position.y > -4f)
                {
                    transform.Translate(0f, -0.06f * time.timeScale, 0f);
                }
                else
                {
                    isMovingDown = false;
                }
            }
        }
	}
        
    void Update()
    {
        if (countHit > explodeHitLimit)
        {
            if (!exploded)
            {
                exploded = true;
                StartCoroutine(OnWeaponExplode());
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Melee")
        {
            countHit++;
            anim.SetTrigger("hit");
        }

        if (other.tag == "Range")
        {
            anim.SetTrigger("hit");
            countHit++;
            RangeWeaponController rangeCont = other.gameObject.GetComponent<RangeWeaponController>();
            rangeCont.OnDestroyThis();
        }

        // Touching the player deals damageWhenHit, 75 by default, unless isSpinning is set on the
        // GameController. The weapon itself carries on.
        if (other.tag == "Arachno" && !gameController.isSpinning)
        {
            other.gameObject.GetComponent<ArachnoController>().OnPlayerGotHit(damageWhenHit);
        }

        if(other.tag == "Spin")
        {
            anim.SetTrigger("hit");
            if (!exploded)
            {
                exploded = true;
                StartCoroutine(OnWeaponExplode());
            }
        }
    }

    /// <summary>
    /// Kondisi weapon itu meledak
    /// </summary>
    private IEnumerator OnWeaponExplode()
    {
        GameObject effect = particleManager.PlayAndGetFireNormal(explosionPos.position);
        // Parenting keeps the fire effect moving with the weapon, and Destroy on the weapon
        // removes the effect along with it.
        effect.transform.parent = transform;
        explosion.SetActive(true);        
        audioController.OnBossWeaponExplodeAudio();
        yield return new WaitForSeconds(0.5f);
        explosion.SetActive(false);
        OnDestroySelf();
    }

    /// <summary>
    /// Hancurkan objek ini
    /// </summary>
    public void OnDestroySelf()
    {
        Destroy(gameObject);
    }
    
}
