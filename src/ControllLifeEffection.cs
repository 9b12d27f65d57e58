using UnityEngine;

public class ControllLifeEffection : MonoBehaviour
{
    private float currentTime;
    private float lastTime;
    // Use this for initialization
    void Start()
    {
        lastTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        currentTime = Time.time;
        // The effect removes itself 0.9s after spawn.
        if(currentTime - lastTime > 0.9f)
        {
            Destroy(gameObject);
        }
    }
}
