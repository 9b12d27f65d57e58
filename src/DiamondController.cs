/*
 * Moves a diamond pickup. By default it drifts left and is destroyed past x -25; with autoSend it
 * homes in on the object tagged Arachno. Touching the player or a Spin object plays the Done
 * animation and credits diamondType and diamondPoints to the GameController, and DestroyThis, in
 * the animation event region, removes it.
 */
using UnityEngine;

public class DiamondController : BaseBehaviour
{
    public float sendSpeed = 1f;
    public float movingSpeed = -0.1f;

    public bool autoSend;
    public int diamondPoints;
    public string diamondType;

    private GameController gameController;
    private Transform target;
    private Vector3 targetPos;
    private Vector3 startPos;
    private Animator anim;

    private float startTime;
    private bool checkOnce;
    private float distance;

    void Awake()
    {
        anim = GetComponent<Animator>();
        gameController = GameObject.FindGameObjectWithTag("Manager").GetComponent<GameController>();
    }

    void FixedUpdate()
    {
        if (!autoSend)
        {
            if(transform.position.x > -25f)
            {
                transform.Translate(movingSpeed * time.timeScale, 0f, 0f);
            }
            else
            {
                Destroy(gameObject);
            }
        }
        else
        {
            // FindGameObjectWithTag returns null when no object has the tag, so reading transform
            // throws; the catch logs this and the search repeats next step. Clearing checkOnce
            // makes a new journey start from the diamond's current spot once a target appears.
            if(target == null)
            {
                checkOnce = false;
                try
                {
                    target = GameObject.FindGameObjectWithTag("Arachno").transform;
                }
                catch (System.Exception ex)
                {
                    Debug.Log("Player not found" + ex.Message);
                }                
            }

            if(target != null)
            {
                SendToPlayer();
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Arachno" || other.tag == "Spin")
        {
            anim.SetTrigger("Done");
            gameController.OnGetDiamond(diamondType, diamondPoints);            
        }
    }

    /// <summary>
    /// Kirim objeknya ke player
    /// </summary>
    private void SendToPlayer()
    {
        if (!checkOnce)
        {
            checkOnce = true;
            startPos = transform.position;
            startTime = time.time;
            distance = Vector3.Distance(transform.position, target.position);
        }

        float distCovered = ((time.time - startTime) * sendSpeed) * time.timeScale;
        float fracJourney = distCovered / distance;
        // Only the start point is fixed. The end is the player's current position, so the diamond
        // follows a moving player and arrives when elapsed time times sendSpeed covers the
        // distance measured at the start.
        transform.position = Vector3.Lerp(startPos, target.position, fracJourney);
    }

    #region Animation Event

    private void DestroyThis()
    {
        Destroy(gameObject);
    }

    #endregion
}
