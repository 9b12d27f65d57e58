/*
 * Rolls for a random snow or rain effect once no effect has been on for delayWeatherEffect
 * seconds, and counts an effect as on for effectTime seconds after it starts.
 */
using UnityEngine;

public class EffectController : BaseBehaviour
{
    public float delayWeatherEffect = 10f;
    private float effectTime = 30f;

    public Transform snowSpawnPoint;
    public Transform rainSpawnPoint;

    private ParticleManager particleManager;

    private bool effectIsOn;
    private float lastTimeIsOn;

    void Awake()
    {
        particleManager = GameObject.FindGameObjectWithTag("Particles").GetComponent<ParticleManager>();
    }

	void Start () 
    {
        effectIsOn = false;
        lastTimeIsOn = time.time;
	}
	
	void Update () 
    {
        // Rolls on every frame while eligible, so the odds stack up quickly.
        if(time.time - lastTimeIsOn > delayWeatherEffect && !effectIsOn)
        {
            SpawnWeather();
        }

        // effectTime of 30 is longer than delayWeatherEffect of 10, so rolling resumes in the same
        // frame an effect ends.
        if (time.time - lastTimeIsOn >= effectTime && effectIsOn)
        {
            effectIsOn = false;
        }
	}

    /// <summary>
    /// Kondisi untuk menampilkan efek yang bersifat random
    /// </summary>
    private void SpawnWeather()
    {
        // rand is 0 to 10, and only 0 to 2 start an effect, 3 in 11 per roll.
        int rand = Random.Range(0, 11);
        if (rand <= 2)
        {
            // rand2 is 1 to 9. Values 6 to 9 choose snow, 4 in 9, and the rest choose rain.
            int rand2 = Random.Range(1, 10);
            if(rand2 > 5)
            {
                particleManager.PlaySnow(snowSpawnPoint.position);
            }
            else
            {
                particleManager.PlayRain(rainSpawnPoint.position);
            }
            effectIsOn = true;
            lastTimeIsOn = time.time;
        }
    }

}
