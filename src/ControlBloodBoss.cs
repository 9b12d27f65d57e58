/*
 * Deactivates its object on OnDeactive, which AnimationBlood sends to its parent when it
 * auto-ends.
 */
using UnityEngine;

public class ControlBloodBoss : MonoBehaviour
{

    void OnDeactive()
    {
        gameObject.SetActive(false);
    }
}
