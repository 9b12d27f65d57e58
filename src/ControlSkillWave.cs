/*
 * Destroys the wave when AnimationWaveSkill reports OnWaveEnded; OnDestroySelf messages are
 * ignored.
 */
using UnityEngine;

public class ControlSkillWave : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    public void OnWaveEnded()
    {
        Destroy(gameObject);
    }

    public void OnDestroySelf()
    {
    }
}
