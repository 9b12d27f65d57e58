/*
 * Drives the player character: it reads jump input and button calls, tracks ground contact to
 * allow one extra air jump, and fires melee, pooled ranged and charged attacks. Jump, attack,
 * shoot and charge timing all use the Chronos Timeline clock from BaseBehaviour, so they follow
 * that clock's scale. Health is loaded from ObscuredPrefs "Health", raised by 25% in Start once
 * the GameController highscore reaches 5000, and mirrored into the HealthBar's EnergyBar. Ammo is
 * copied from the GameController in Start and written back after every ranged shot. Running out of
 * health, or touching a "Destroy" trigger, destroys this object and asks the GameController for a
 * new player.
 */
using UnityEngine;
using Chronos;
using CodeStage.AntiCheat.ObscuredTypes;

public class ArachnoController : BaseBehaviour
{
    public float jumpForce = 700f;
    public float maxJumps = 2f;
    public GameObject gameManager;
    public GameObject arachnoGraphic;
    public GameObject meleeWeapon;
    private GameController gameController;
    private AudioController audioController;
    public GameObject bubbleVenom;
    public GameObject slash;
    public GameObject[] bubbleSpawnPoints;
    public ObscuredFloat bubbleSpeed;
    public ObscuredInt slashSpeed;
    public float venomSpeed;
    public Transform groundCheck;
    public LayerMask whatIsGround;
    public ObscuredInt rangeWeaponValue;
    public GameObject HealthBar;
    private EnergyBar HPBar;
    /// <summary>
    /// Starts at 500 but Awake replaces it with the stored "Health" value; a value of exactly 0
    /// marks this player as spent.
    /// </summary>
    public ObscuredFloat playerHP = 500f;
    private Clock buildingClock;
    private Animator playerAnim;
    private RigidbodyTimeline2D arachnoRigidbody;
    private bool gameOver = false;
    private bool grounded= false;
    private bool doubleJump = false;
    /// <summary>
    /// Timeline time of the last jump that was applied.
    /// </summary>
    private float lastJumpTime = 0f;
    /// <summary>
    /// Read from PlayerPrefs "GameMode", default 0. In mode 0 the hit button spends ranged ammo
    /// first; every other mode always uses melee.
    /// </summary>
    private int gameMode;

    private float groundRadius = 0.2f;
    public float attackWaitTime;
    public float shootWaitTime;
    private float lastAttackTime = 0f;
    private float lastShootTime = 0f;
    public GameObject chargeImage;
    private Animator chargeImageAnimator;
    /// <summary>
    /// Timeline time of the last hit-button press; both the hit window and the charge length are
    /// measured from it.
    /// </summary>
    private float lastHoldTime = 0f;
    private bool isHolding = false;
    /// <summary>
    /// Each flag keeps one charge cue from repeating within a single hold, and release clears both.
    /// </summary>
    private bool playChargeSound = false;
    private bool playChargeSound2 = false;

    private PoolScript rangeWeaponPool;
    /// <summary>
    /// Finds shared objects by tag and loads saved settings, so Start can build on the stored
    /// health.
    /// </summary>
    void Awake(){

      gameManager = GameObject.FindGameObjectWithTag("Manager");
      gameController = gameManager.GetComponent<GameController>();
      playerAnim = arachnoGraphic.GetComponent<Animator>();
      audioController = GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioController>();
      rangeWeaponPool = GameObject.FindGameObjectWithTag("RangePool").GetComponent<PoolScript>();
      chargeImageAnimator = chargeImage.GetComponent<Animator>();
      gameMode = PlayerPrefs.GetInt("GameMode", 0);
      playerHP = ObscuredPrefs.GetFloat("Health", 500f);
      HealthBar = GameObject.FindGameObjectWithTag("HealthBar");
      HPBar = HealthBar.GetComponent<EnergyBar>();
    }
    // Use this for initialization
    void Start()
    {
        // The bonus is applied to the health loaded in Awake: 500 becomes 500 + 125 = 625, and the
        // boosted value is passed to the GameController as the maximum.
        if( gameController.highscore >= 5000){
            playerHP = (int)playerHP + 0.25f * playerHP;
        }
        arachnoRigidbody = time.rigidbody2D;
        // The melee hitbox starts hidden; OnMeleeAttack shows it and MeleeAttackFinished hides it
        // again.
        meleeWeapon.SetActive(false);
        gameController.SetPlayerMaxHealth(playerHP);
        rangeWeaponValue = gameController.ammoValue;

    }

    // Update is called once per frame
    void Update()
    {
        // Allows one jump from the ground plus one in the air. Example: a jump from the ground
        // leaves doubleJump false, a second press in the air sets it true, and a third press is
        // refused until FixedUpdate finds ground.
        if ((grounded || !doubleJump))
        {
            if (Input.GetButtonDown("Jump") && time.time - lastJumpTime > 0.2f)
            {
                // Clears the ground flag at once, so the animator and the GameController see the
                // jump before the next FixedUpdate probe.
                playerAnim.SetBool("Ground", false);
                gameController.isPlayerGrounded = false;
                arachnoRigidbody.AddForce(new Vector2(0, jumpForce), ForceMode2D.Force);
                lastJumpTime = time.time;
                if (!doubleJump && !grounded)
                {
                    doubleJump = true;
                }
            }
        }
        if (!gameOver)
        {
            CheckWhenBtnHold();
        }
    }
    void FixedUpdate()
    {
        
        // The player counts as grounded when any collider on the whatIsGround layers lies within
        // groundRadius of groundCheck; landing re-arms the air jump.
        grounded = Physics2D.OverlapCircle(groundCheck.position,groundRadius,whatIsGround);
        if (grounded)
        {
            doubleJump = false;
        }
      
        playerAnim.SetBool("Ground", grounded);
        playerAnim.SetFloat("vSpeed", time.rigidbody2D.velocity.y);
        gameController.isPlayerGrounded = grounded;
    }
    /// <summary>
    /// Applies the same jump rule as Update but skips the input check, for outside callers.
    /// </summary>
    public void PlayerJump()
    {
        if ((grounded || !doubleJump))
        {


            if ( time.time - lastJumpTime > 0.2f)
            {
                gameController.isPlayerGrounded = false;
                playerAnim.SetBool("Ground", false);
                arachnoRigidbody.AddForce(new Vector2(0, jumpForce), ForceMode2D.Force);
                lastJumpTime = time.time;
                if (!doubleJump && !grounded)
                {
                    doubleJump = true;
                }
            }

        }
    }


    public void PlayerHitButton()
    {
        // Fires only if OnHitBtnHold ran less than 1 s ago and attackWaitTime has passed since the
        // last attack. Example: in mode 0 with 3 rounds it shoots and leaves 2; with 0 rounds it
        // falls back to melee.
        if (time.time - lastAttackTime > attackWaitTime && (time.time - lastHoldTime < 1))
        {
            if (gameMode == 0)
            {
                if (rangeWeaponValue > 0)
                {
                    lastAttackTime = time.time;
                    OnRangeAttack();
                }
                else
                {
                    OnMeleeAttack();
                }
            }
            else
            {
                OnMeleeAttack();
            }
        }

    }
    public void PlayerShootButton()
    {
        // The pool test uses Unity's object truthiness, so a missing or destroyed pool blocks the
        // shot. This cooldown is kept apart from the hit button's attackWaitTime.
        if (rangeWeaponValue > 0 && time.time - lastShootTime > shootWaitTime && rangeWeaponPool)
        {
            
                lastShootTime = time.time;
                OnRangeAttack();
          


        }

    }
    private void OnMeleeAttack()
    {
        lastAttackTime = time.time;
        meleeWeapon.SetActive(true);
        playerAnim.SetTrigger("Hit");
        audioController.OnPlayerAttackAudio();
     
    }
    private void OnRangeAttack()
    {
        Vector3 spawnPosition = new Vector3(transform.position.x + 1, transform.position.y+0.5f, transform.position.z);

        GameObject rangeWeaponBullet = rangeWeaponPool.GetPooledObject();
       
        rangeWeaponBullet.transform.position = spawnPosition;
        // Resets the rotation so transform.right is world +x, which makes the force below push the
        // bullet right.
        rangeWeaponBullet.transform.rotation = Quaternion.identity;
        rangeWeaponBullet.gameObject.SetActive(true);
        rangeWeaponBullet.GetComponent<Rigidbody2D>().AddForce(rangeWeaponBullet.transform.right * venomSpeed);
        playerAnim.SetTrigger("Range");
        audioController.OnPlayerShootAudio();
        // Pushes the lowered ammo count to the GameController so both copies match.
        rangeWeaponValue = rangeWeaponValue - 1;
        gameController.SetAmmoValue(rangeWeaponValue);
     
    }
    /// <summary>
    /// Needs at least three bubbleSpawnPoints. Each bubble is pushed along the right axis of its
    /// own spawn point and removed after 3 s.
    /// </summary>
    public void OnShootMultipleDirections()
    {
        GameObject venom = Instantiate(bubbleVenom, bubbleSpawnPoints[0].transform.position, bubbleVenom.transform.rotation) as GameObject;
        GameObject venom2 = Instantiate(bubbleVenom, bubbleSpawnPoints[1].transform.position, bubbleVenom.transform.rotation) as GameObject;
        GameObject venom3 = Instantiate(bubbleVenom, bubbleSpawnPoints[2].transform.position, bubbleVenom.transform.rotation) as GameObject;

        venom.GetComponent<Rigidbody2D>().AddForce(bubbleSpawnPoints[0].transform.right * bubbleSpeed);
        venom2.GetComponent<Rigidbody2D>().AddForce(bubbleSpawnPoints[1].transform.right * bubbleSpeed);
        venom3.GetComponent<Rigidbody2D>().AddForce(bubbleSpawnPoints[2].transform.right * bubbleSpeed);
        Destroy(venom, 3.0f);
        Destroy(venom2, 3.0f);
        Destroy(venom3, 3.0f);
    }

    public void OnHitBtnHold(){
        isHolding = true;
        lastHoldTime = time.time;

    }

    public void OnHitBtnRelease(){
        isHolding=false;
        chargeImageAnimator.SetTrigger("Letgo");
        playChargeSound = false; playChargeSound2 = false;
        // The hold length picks the attack: 5 s or more fires a slash, 2 s up to 5 s fires one
        // bubble, and under 2 s fires nothing here. Example: a 3.2 s hold fires a bubble 0.5 above
        // spawn point 1.
        if(time.time - lastHoldTime >= 5f){
            playerAnim.SetTrigger("Hit");
            GameObject venom = Instantiate(slash, bubbleSpawnPoints[1].transform.position, slash.transform.rotation) as GameObject;
            // Pushes the slash through its own Timeline's rigidbody, unlike the bubble, which uses
            // a plain Rigidbody2D.
            venom.GetComponent<Timeline>().rigidbody2D.AddForce(bubbleSpawnPoints[1].transform.right * slashSpeed, ForceMode2D.Force);
            audioController.OnPlayerAttackAudio();
            Destroy(venom.gameObject, 3.0f);
        }else if(time.time - lastHoldTime >= 2f){
          playerAnim.SetTrigger("Range");
            Vector3 spawnPosition = new Vector3(bubbleSpawnPoints[1].transform.position.x, bubbleSpawnPoints[1].transform.position.y + 0.5f, bubbleSpawnPoints[1].transform.position.z);
            GameObject venom = Instantiate(bubbleVenom, spawnPosition, bubbleVenom.transform.rotation) as GameObject;
            venom.GetComponent<Rigidbody2D>().AddForce(bubbleSpawnPoints[1].transform.right * bubbleSpeed);
            audioController.OnPlayerShootAudio();
            Destroy(venom.gameObject, 3.0f);

        }

        
    }

    void CheckWhenBtnHold()
    {
        // Plays the charged cue once on passing 2 s and once more after 5 s, and feeds the hold
        // time to the charge image animator. When the button is not held, the value is reset to 0.
        if (isHolding)
        {
            float timeHold = time.time - lastHoldTime;
            if (timeHold >= 2 && !playChargeSound) {
                audioController.OnPlayerChargedAudio();
                playChargeSound = true;
            }
            if (timeHold > 5 && !playChargeSound2)
            {
                audioController.OnPlayerChargedAudio();
                playChargeSound2 = true;
            }
            chargeImageAnimator.SetFloat("Hold", timeHold);
        }
        else
        {
            chargeImageAnimator.SetFloat("Hold", 0f);
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        // A "Destroy" trigger ends this player whatever its health. Destroy takes effect at the
        // end of the frame, so the GameController calls below still run.
        if (other.tag == "Destroy")
        {
            SetPlayerHealth(0);
            Destroy(this.gameObject);
            gameController.OnPlayerHurt();
            gameController.SpawnNewPlayer();
        }
    }
    public void ChangeTag(string newTag)
    {
        tag = newTag;
    }
    public void OnPlayerGotHit(float damage)
    {
        // A player whose health is spent is already being replaced, so later hits do nothing.
        if (playerHP == 0f) return;
        gameController.OnPlayerHurt();
        // Health is clamped at 0. Example: 120 HP hit for 150 gives -30, which is clamped to 0, so
        // a replacement is spawned and this player is destroyed.
        playerHP = playerHP - damage;
        if (playerHP <= 0f)
        {
            playerHP = 0f;
        }
        HPBar.valueCurrent = (int)playerHP;
        if (playerHP == 0f)
        {
            gameController.SpawnNewPlayer();
            Destroy(this.gameObject);
        }

    }
    void SetPlayerHealth(int value)
    {
        playerHP = value;
        HPBar.valueCurrent = (int)playerHP;
    }
    public void SetGravity( float gravity)
    {
        time.rigidbody2D.gravityScale = gravity;
    }
    /// <summary>
    /// Adds the item's value with no cap applied here.
    /// </summary>
    public void OnGetHealthItem(int value)
    {
        playerHP = playerHP + value;
        HPBar.valueCurrent = (int)playerHP;


    }
    public void MeleeAttackFinished()
    {
        meleeWeapon.SetActive(false);
    }
    /// <summary>
    /// This method is private, so it is reached by name through SendMessage, as GetTrap sends to
    /// the colliders it catches.
    /// </summary>
    void OnDestroySelf()
    {
        Destroy(this.gameObject);
        gameController.SpawnNewPlayer();
    }
}
