/*
 * Drives one boss instance. It slides in from the right, bobs up and down, and rolls for a special
 * attack at a set interval. Every hit it takes is passed as damage to the BossSpawnController on
 * the "Manager" object, which owns the hit points. When that controller calls OnBossHasDied,
 * Update starts a one-time burst of fire effects, and after the burst FixedUpdate carries the boss
 * to the exit point it was given. On arrival the boss calls ResetBossDies on the controller and
 * destroys itself.
 */
using UnityEngine;
using System.Collections;

public class BossController : BaseBehaviour
{
    public GameObject bossWeapon;
    public Transform bloodSpawnPoint;
    public int explosionAmount;
    public float goBackSpeed;
    /// <summary>
    /// Seconds between attack rolls in Update. With the default 5, a roll happens every 5 seconds
    /// of time.time.
    /// </summary>
    public float delayAttackTime = 5f;

    private ParticleManager particleManager;
    private BossSpawnController bossController;
    private GameController gameController;
    private AudioController audioController;

    private Animator anim;
    private bool hasDied;
    private bool positionChanged;
    /// <summary>
    /// Set when the death burst ends. From then on, FixedUpdate only moves the boss toward
    /// targetWhenDestroyed and OnTriggerEnter2D ignores all hits.
    /// </summary>
    private bool goBack;

    private float meleeDmg = 5f;
    private float rangeDmg = 5f;
    private float pwrRangeDmg = 7f;
    private float pwrSlashDmg = 10f;
    private float summonDmg = 15f;
    private float beamDmg = 20f;
    private float goBackStartTime;
    private float distance;
    private Vector3 goBackStartPos;
    private float lastAttackTime;
    private bool hasExploded;
    /// <summary>
    /// Makes MoveToOffScreen capture its start position, start time and distance only on its first
    /// call.
    /// </summary>
    private bool checkOnce;

    private Vector3 targetWhenDestroyed;
    
    void Awake()
    {
        particleManager = GameObject.FindGameObjectWithTag("Particles").GetComponent<ParticleManager>();
        audioController = GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioController>();

        GameObject gm = GameObject.FindGameObjectWithTag("Manager");
        gameController = gm.GetComponent<GameController>();
        bossController = gm.GetComponent<BossSpawnController>();

        anim = GetComponent<Animator>();
    }

	void Start ()
    {
        lastAttackTime = time.time;
        // Zero counts as unset, so these fall back to 6 bursts and a speed of 2.
        if (explosionAmount == 0){ explosionAmount = 6; }
        if (goBackSpeed == 0){ goBackSpeed = 2f; }
        // Reads gameController, so it must run after Awake has filled that field in.
        CheckUpgradeDamage();
	}
	
	void Update ()
    {
        // Menunggulkan interval waktu untuk boss menyerang
        if (!hasDied)
        {
            // Resetting lastAttackTime here makes each roll wait a full delayAttackTime after the
            // last one, whether or not the roll led to an attack.
            if(time.time - lastAttackTime >= delayAttackTime)
            {
                lastAttackTime = time.time;
                OnBossAttacks();
            }
        }
        else
        {
            // Update sees hasDied on every frame, so this flag keeps OnBossDies from being started
            // more than once.
            if (!hasExploded)
            {
                StartCoroutine(OnBossDies());
                hasExploded = true;
            }
        }

	}
    
    void FixedUpdate()
    {
        if (!goBack)
        {
            // Slides in until x reaches 10, while the vertical bob below runs in the same step.
            if (transform.position.x > 10f)
            {
                transform.Translate(-0.05f * time.timeScale, 0f, 0f);
            }

            // positionChanged false means rising. The boss climbs 0.025 per step, scaled by
            // time.timeScale, up to y 0.5, then sinks to -0.5 and turns again.
            if (!positionChanged)
            {
                if(transform.position.y < 0.5)
                {
                    transform.Translate(0f, 0.025f * time.timeScale, 0f);
                }
                else
                {
                    positionChanged = true;
                }
            }
            else
            {
                if(transform.position.y > -0.5)
                {
                    transform.Translate(0f, -0.025f * time.timeScale, 0f);
                }
                else
                {
                    positionChanged = false;
                }
            }
        }
        else
        {
            // Vector3.Lerp clamps its fraction at 1, so once MoveToOffScreen's journey completes,
            // the position equals the target and the else branch runs.
            if(transform.position != targetWhenDestroyed)
            {                
                MoveToOffScreen();
            }
            else
            {
                bossController.ResetBossDies();
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// Kondisi ketika boss terkena serangan
    /// </summary>
    /// <param name="other">Objeknya si Collider</param>
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Hits that land during the death burst, before goBack is set, still reach OnBossHurt.
        if (!goBack)
        {
            // Each attack tag maps to one damage field. Only a Range projectile is destroyed on
            // contact, and tags not listed here, such as Melee, do nothing.
            if (other.tag == "Range")
            {
                bossController.OnBossHurt(rangeDmg);
                OnBossGotHitEffect(other.transform.position);
                audioController.OnBossWoundedAudio();
                
                //Hancurkan Serangan Range si Laba-Laba
                RangeWeaponController rangeCont = other.gameObject.GetComponent<RangeWeaponController>();
                rangeCont.OnDestroyThis();
            }
            else if (other.tag == "Bubble")
            {
                bossController.OnBossHurt(pwrRangeDmg);
                OnBossGotHitEffect(other.transform.position);
                audioController.OnBossWoundedAudio();
            }
            else if (other.tag == "Slash")
            {
                bossController.OnBossHurt(pwrSlashDmg);
                OnBossGotHitEffect(other.transform.position);
                audioController.OnBossWoundedAudio();
            }
            else if (other.tag == "Summon")
            {
                bossController.OnBossHurt(summonDmg);
                OnBossGotHitEffect(other.transform.position);
                audioController.OnBossWoundedAudio();
            }
            else if (other.tag == "Blast")
            {
                bossController.OnBossHurt(beamDmg);
                OnBossGotHitEffect(other.transform.position);
                audioController.OnBossWoundedAudio();
            }
        }
        
    }

    /// <summary>
    /// Kondisi Boss menyerang serangan spesial
    /// </summary>
    private void OnBossAttacks()
    {
        // Integer Random.Range excludes its upper bound, so rand is 0 to 4. The attack fires on 3
        // or 4, a 2 in 5 chance per roll.
        int rand = Random.Range(0, 5);
        if (rand > 2)
        {
            audioController.OnBossSkillAudio();
            anim.SetTrigger("attack");
        }
    }

    /// <summary>
    /// Kondisi ketika boss mati
    /// </summary>
    private IEnumerator OnBossDies()
    {
        anim.SetTrigger("hurt");
        audioController.OnBossLoseAudio();
        // Fire appears at random points within 0.5 units across and 0.75 up or down of the boss,
        // 0.2 seconds apart. With the default 6, goBack is set after about 1.2 seconds.
        for (int i = 0; i < explosionAmount; i++)
        {            
            float posX = Random.Range(transform.position.x - 0.5f, transform.position.x + 0.5f);
            float posY = Random.Range(transform.position.y - 0.75f, transform.position.y + 0.75f);
            particleManager.PlayFire(new Vector3(posX, posY, -1f));
            yield return new WaitForSeconds(0.2f);
        }
        goBack = true;
    }

    /// <summary>
    /// Mengganti posisi Boss supaya keluar layar
    /// </summary>
    private void MoveToOffScreen()
    {
        if (!checkOnce)
        {
            checkOnce = true;
            goBackStartPos = transform.position;
            goBackStartTime = time.time;
            distance = Vector3.Distance(transform.position, targetWhenDestroyed);
        }
        // Progress comes from total elapsed time, not per-step movement. For example, distance 8
        // and goBackSpeed 2 at timeScale 1 give a fraction of 0.5 after 2 seconds and 1 after 4,
        // when the boss arrives.
        float distCovered = ((time.time - goBackStartTime) * goBackSpeed) * time.timeScale;
        float fracJourney = distCovered / distance;
        transform.position = Vector3.Lerp(goBackStartPos, targetWhenDestroyed, fracJourney);
    }

    /// <summary>
    /// Kondisi menampilkan efek dengan random
    /// </summary>
    private void OnBossGotHitEffect(Vector3 pos)
    {
        // Values 5 to 9 out of 0 to 9 pick blood, so blood and fire are even odds. Either effect
        // sits at the boss's x and the hitting object's y, at z -1.
        if (Random.Range(0, 10) >= 5)
        {
            particleManager.PlayBossBlood(new Vector3(transform.position.x, pos.y, -1f));
        }
        else
        {
            particleManager.PlayFire(new Vector3(transform.position.x, pos.y, -1f));
        }
    }

    /// <summary>
    /// Kondisi ketika boss meluncurkan serangan
    /// </summary>
    private void OnSpawnBossWeapon()
    {        
        float posX = transform.position.x;
        // The weapon appears 1.5 units left of the boss, at a height from 1.25 below to 0.5 above
        // it.
        float posY = Random.Range(transform.position.y - 1.25f, transform.position.y + 0.5f);
        float posZ = -1f;
        Instantiate(bossWeapon, new Vector3(posX - 1.5f, posY, posZ), bossWeapon.transform.rotation);        
    }

    /// <summary>
    /// Kondisi ketika boss mati
    /// </summary>
    public void OnBossHasDied(Vector3 pos)
    {
        // Only flags the death and stores the exit point. Update starts the burst on its next
        // frame.
        hasDied = true;
        targetWhenDestroyed = pos;
        Debug.Log(pos);
    }

    /// <summary>
    /// Kondisi untuk meningkatkan damage
    /// </summary>
    private void CheckUpgradeDamage()
    {
        // At a highscore of 20000 or more, each damage value grows by a quarter: rangeDmg 5
        // becomes 6.25 and beamDmg 20 becomes 25. This runs once, from Start, so the increase
        // never compounds.
        if(gameController.highscore >= 20000)
        {
            rangeDmg += ((rangeDmg / 4));
            pwrRangeDmg += ((pwrRangeDmg / 4));
            pwrSlashDmg += ((pwrSlashDmg / 4));
            summonDmg += ((summonDmg / 4));
            beamDmg += ((beamDmg / 4));
        }
    }
}
