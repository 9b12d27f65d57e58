/*
 * Owns the boss's hit points and health bar, and spawns a boss from the prefab at a bossDelayTime
 * check when none is present. BossController reports damage through OnBossHurt. When hit points
 * reach zero, Update picks an exit point, hands it to the boss through OnBossHasDied, and grants
 * the player a life. bossDies blocks a second death until the boss calls ResetBossDies on leaving.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossSpawnController : BaseBehaviour
{
    public GameObject boss;
    public GameObject lifeUp;
    public GameObject bossLife;
    public Transform[] bossSpawnPosition;

    public float bossMaxHP = 750f;
    public float currentBossHp;
    public float bossDelayTime = 25f;
    
    private GameObject currentBoss;
    private Slider bossHPBar;

    private float lastSpawnTime;
    private float currentTime;
    private float lastTime;

    private bool gameOver;
    private bool bossDies;

    private GameController gameController;
    private CameraControllerGame cameraController;
    
    void Awake()
    {
        gameController = GetComponent<GameController>();
        cameraController = GameObject.FindGameObjectWithTag("MainCamera")
            .GetComponent<CameraControllerGame>();
        bossHPBar = bossLife.transform.FindChild("Slider").gameObject.GetComponent<Slider>();
    }

	void Start ()
    {
        gameOver = false;
        lastSpawnTime = time.time;
    }
	
	void Update ()
    {
        if (!gameOver)
        {
            // The timer restarts at every elapsed period even while a boss is alive. A boss
            // spawned at 25 seconds and still alive at 50 makes the next spawn chance 75.
            if (lastSpawnTime + bossDelayTime < time.time)
            {
                lastSpawnTime = time.time;
                if (currentBoss == null)
                {
                    cameraController.OnShakeCamera();
                    bossLife.SetActive(true);
                    // Integer Random.Range(0, 2) yields 0 or 1, so only the first two spawn
                    // positions are used, and at least two must exist.
                    int randSpawnPos = Random.Range(0, 2);
                    currentBoss = Instantiate(boss, bossSpawnPosition[randSpawnPos].position, boss.transform.rotation) as GameObject;
                    bossHPBar.maxValue = bossMaxHP;
                    currentBossHp = bossMaxHP;
                    bossHPBar.value = currentBossHp;
                }
            }

            if (currentBoss != null)
            {
                // bossDies stays true from here until ResetBossDies, so this branch runs once per
                // boss however far the hit points fall below zero.
                if (currentBossHp <= 0 && !bossDies)
                {
                    bossDies = true;
                    bossLife.SetActive(false);
                    int rand = Random.Range(0, 2);
                    Vector3 pos = bossSpawnPosition[rand].position;
                    BossController bossCont = currentBoss.GetComponent<BossController>();
                    bossCont.OnBossHasDied(pos);
                    AddPlayerLife();
                }
                else if (!bossDies)
                {
                    bossLife.SetActive(true);
                }
            }
            else
            {
                bossLife.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Kondisi ketika Player menang melawan boss
    /// </summary>
    private void AddPlayerLife()
    {
        GameObject arachno = GameObject.FindGameObjectWithTag("Arachno");
        if (arachno != null)
        {
            float posX = arachno.transform.position.x;
            float posY = arachno.transform.position.y + 1f;
            float posZ = arachno.transform.position.z;
            Instantiate(lifeUp, new Vector3(posX, posY, posZ), lifeUp.transform.rotation);
            gameController.AddPlayerLives(1);
        }
    }

    /// <summary>
    /// Kondisi ketika boss terkena serangan
    /// </summary>
    public void OnBossHurt(float damage)
    {
        // Hit points are not clamped and may go negative; Update treats any value at or below zero
        // as death.
        currentBossHp -= damage;
        bossHPBar.value = currentBossHp;
    }

    /// <summary>
    /// Kondisi ketika boss  semula
    /// </summary>
    public void ResetBossDies()
    {
        bossDies = false;
        // The boss destroys itself right after this call, but Destroy waits for the frame's end;
        // letting go of it here keeps this frame's Update from handling its death a second time.
        currentBoss = null;
    }

}
