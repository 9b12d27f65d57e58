using UnityEngine;

public class ControlExplosion : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    
    }
    
    // Update is called once per frame
    void Update()
    {
    
    }

    /// <summary>
    /// Sent by AnimationExplosion when its row ends.
    /// </summary>
    void OnDestroySelf()
    {
        Destroy(gameObject);
    }
}
