/*
 * Tracks hit combos, the hurt flash and the life reward after a boss kill. Combo hits arrive
 * through OnSetCombo. Update shows comboEffect from the second hit on, forwards the count to it,
 * and clears everything after a quiet spell. OnGUI fades hurtPlayer's colour in after OnHurtPlayer
 * and slowly out again.
 */
using UnityEngine;

public class ControlAffactionOther : MonoBehaviour
{
    private GameObject playerLive;
    public GameObject lifeEffect;
    public GameObject hurtPlayer;
    public GameObject comboEffect;
    private bool hasHurt;
    private float opacity;
    private float currentTime;
    private float lastTime;
    private float durationCombo;
    private int combo;
    private int lastCombo;

    // Use this for initialization
    void Start()
    {
        comboEffect.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown("c"))
        {
            OnSetCombo();
        }

        currentTime = Time.time;

        if (combo > 0)
        {
            // Zero marks a window that has not started, so the first hit starts the timing here.
            if(durationCombo == 0)
            {
                durationCombo = Time.time;
            }

            if(currentTime - durationCombo > 0.7f)
            {
                durationCombo = 0;
                combo = 0;
                comboEffect.SetActive(false);
            }

            if (combo >= 2)
            {
                if (!comboEffect.activeSelf){
                    comboEffect.SetActive(true);
                    comboEffect.SendMessage("OnGetCombo", 2);
                    lastCombo = combo;
                }
                else
                {
                    comboEffect.SendMessage("OnGetCombo", combo);
                }

                // Each new hit pushes the deadline back. A third hit at t=10.5 sets it to 11.1, so
                // the reset comes after 11.8. The first show sets lastCombo beforehand, so it does
                // not extend the window.
                if(lastCombo != combo)
                {
                    lastCombo = combo;
                    durationCombo = currentTime + 0.6f;
                }

            }
        }
        
    }

    void OnGUI()
    {
        if (hasHurt)
        {
            // Opacity rises 0.05 per OnGUI call, about ten calls to reach 0.5, then falls 0.005
            // per call, about a hundred calls. OnGUI can run several times in one frame.
            if (opacity < 0.5f)
            {
                opacity += 0.05f;
            }
            else
            {
                hasHurt = false;
            }
        }
        else
        {
            if(opacity > 0)
                opacity -= 0.005f;
        }

        hurtPlayer.GetComponent<GUITexture>().color = new Color(0.5f, 0.5f, 0.5f, opacity);
    }

    void OnSetCombo()
    {
        combo++;
    }

    void OnHurtPlayer()
    {
        hasHurt = true;
        GameObject.Find("VirateController").SendMessage("OnCallVibrate");
        gameObject.SendMessage("CallAudioHurt");
    }

    public void OnWhenKillBoss()
    {
        // If no object is tagged player, no effect is spawned and no life is added.
        OnCheckPlayerInThis();
        if (playerLive)
        {
            float x = playerLive.transform.position.x;
            float y = playerLive.transform.position.y;
            float z = playerLive.transform.position.z;

            Instantiate(lifeEffect, new Vector3(x, y + 1, z), lifeEffect.transform.rotation);

            gameObject.SendMessage("OnAddLifeToPlayer");
        }
    }

    void OnCheckPlayerInThis()
    {
        playerLive = GameObject.FindGameObjectWithTag("player");
    }
}
