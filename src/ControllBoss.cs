/*
 * Controls the boss: it drifts in from the right, bobs up and down, may cast skillB every 5 s, and
 * reports each hit's damage to GameManagement. OnDestroySelf starts a death sequence that Update
 * plays out with timed explosions. The sequence ends by removing the boss and sending
 * OnWhenKillBoss.
 */
using UnityEngine;

public class ControllBoss : MonoBehaviour
{
    public GameObject explosion;
    public GameObject graphics;
    public GameObject skillB;
    public GameObject bloodE;
    /// <summary>
    /// Vertical direction: true moves down toward y -0.5, false moves up toward 0.5.
    /// </summary>
    private bool changePos = false;
    private bool hasDied;
    private bool hasSentKill;
    private int explosionCount;

    public Animator anim;
    private float currentTime;
    /// <summary>
    /// lastTime, delayExplosion and delaySkill use 0 to mean not started, so the first frame that
    /// needs each one sets it to now.
    /// </summary>
    private float lastTime;
    private float delayExplosion;
    private float delaySkill; 
    // Use this for initialization
    void Start()
    {
        bloodE.SetActive(false);
        // A boss placed above y -0.5 starts by moving down.
        if(transform.position.y > -0.5f)
        {
            changePos = true;
        }
    }

	// Update is called once per frame
	void Update ()
	{
        currentTime = Time.time;

        if (hasDied)
        {
            if (lastTime == 0)
            {
                lastTime = Time.time;
            }

            if (delayExplosion == 0)
            {
                delayExplosion = Time.time;
            }

            // One random explosion every 0.2 s, and every third one shows blood and plays the
            // damage sound. Death at t=20 gives explosions near 20.2, 20.4 and 20.6, the last with
            // blood.
            if (currentTime - delayExplosion > 0.2f)
            {
                delayExplosion = currentTime;
                explosionCount++;
                if (explosionCount >= 3)
                {
                    bloodE.SetActive(true);
                    explosionCount = 0;
                    GameObject.Find("GameManagement").SendMessage("INeedAudioGetDmgOfBoss");
                }
                OnGetEffectRandom();
            }

            // Removal happens 3s after death; hasSentKill keeps the kill reward from being sent
            // twice in the same frame.
            if (currentTime - lastTime > 3)
            {
                lastTime = currentTime;
                Destroy(gameObject);
                if (!hasSentKill)
                {
                    hasSentKill = true;
                    GameObject.Find("GameManagement").SendMessage("OnWhenKillBoss");
                }
            }
        }
        else
        {
            if (delaySkill == 0)
            {
                delaySkill = Time.time;
            }

            // Every 5 s a skill is cast with a 2 in 5 chance: the integer Random.Range(0, 5)
            // returns 0 to 4, and only 3 or 4 pass.
            if (currentTime - delaySkill > 5)
            {
                delaySkill = currentTime;
                if (Random.Range(0, 5) > 2)
                {
                    OnCallSkillNow();
                }
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Damage sent through OnSetCurrentHPB is ranger 5, DarkPower 7, PowerBlade 10,
        // SummonSpider 14, SuperPower 20 and mele 10. Only ranger projectiles are told to destroy
        // themselves.
        if (other.tag == "ranger")
        {
            GameObject.Find("GameManagement").SendMessage("OnSetCurrentHPB", 5f);
            OnGetEffectOther(other.transform.position);
            GameObject.Find("GameManagement").SendMessage("INeedAudioBloodOfBoss");
            bloodE.SetActive(true);
            other.SendMessage("OnDestroySelf");
        }
        else if (other.tag == "DarkPower")
        {
            GameObject.Find("GameManagement").SendMessage("OnSetCurrentHPB", 7f);
            OnGetEffectOther(other.transform.position);
            GameObject.Find("GameManagement").SendMessage("INeedAudioBloodOfBoss");
            bloodE.SetActive(true);
        }
        else if (other.tag == "PowerBlade")
        {
            GameObject.Find("GameManagement").SendMessage("OnSetCurrentHPB", 10f);
            OnGetEffectOther(other.transform.position);
            GameObject.Find("GameManagement").SendMessage("INeedAudioBloodOfBoss");
            bloodE.SetActive(true);
        }
        else if (other.tag == "SummonSpider")
        {
            GameObject.Find("GameManagement").SendMessage("OnSetCurrentHPB", 14f);
            OnGetEffectOther(other.transform.position);
            GameObject.Find("GameManagement").SendMessage("INeedAudioBloodOfBoss");
            bloodE.SetActive(true);
        }
        else if (other.tag == "SuperPower")
        {
            GameObject.Find("GameManagement").SendMessage("OnSetCurrentHPB", 20f);
            OnGetEffectOther(other.transform.position);
            GameObject.Find("GameManagement").SendMessage("INeedAudioBloodOfBoss");
            bloodE.SetActive(true);
        }
        else if (other.tag == "mele")
        {
            GameObject.Find("GameManagement").SendMessage("OnSetCurrentHPB", 10f);
            GameObject.Find("GameManagement").SendMessage("INeedAudioBloodOfBoss");
            bloodE.SetActive(true);
            // Melee hits spawn two explosions at random spots on the boss instead of at the other
            // collider's position.
            for (int i = 0; i < 2; i++)
                OnGetEffectRandom();
        }
    }

    void OnGetEffectOther(Vector3 v)
    {
        Instantiate(explosion, v, explosion.transform.rotation);
    }

    void OnGetEffectRandom()
    {
        // The spread is within 0.5 either side on x, and from 1 below to 1.1 above the boss centre
        // on y.
        float bX = transform.position.x + Random.Range(-0.5f, 0.5f);
        float bY = transform.position.y + Random.Range(-1f, 1.1f);
        Instantiate(explosion, 
            new Vector3(bX, bY, transform.position.z), explosion.transform.rotation);
    }

    void OnCallSkillNow()
    {
        GameObject.Find("GameManagement").SendMessage("INeedAudioSkillOfBoss");
        float cX = transform.position.x;
        // The skill spawns at the boss's x and z, with y between 1.25 below and 0.5 above the
        // boss.
        float cY = Random.Range(transform.position.y - 1.25f, transform.position.y + 0.5f);
        float cZ = transform.position.z;
        Instantiate(skillB, new Vector3(cX, cY, cZ), skillB.transform.rotation);
    }

    void OnDestroySelf()
    {
        // Only the first call plays the sound and the die trigger; later calls change nothing.
        if (!hasDied)
        {
            GameObject.Find("GameManagement").SendMessage("INeedAudioBossDead");
            anim.SetTrigger("die");
            hasDied = true;
        }
    }

    void FixedUpdate()
    {
        // Slides left 0.05 per fixed step until x is 7 or less, then stays there.
        if(transform.position.x > 7f)
        {
            transform.Translate(-0.05f, 0, 0);
        }

        // Bobs 0.025 per fixed step, so about 40 steps per one-unit sweep between y -0.5 and 0.5,
        // turning at each end.
        if (!changePos)
        {
            if (transform.position.y < 0.5f){
                transform.Translate(0, 0.025f, 0);
            }
            else
            {
                changePos = true;
            }
        }
        else
        {
            if (transform.position.y > -0.5f)
            {
                transform.Translate(0, -0.025f, 0);
            }
            else
            {
                changePos = false;
            }
        }
    }
}
