/*
 * Health pickup: a collider tagged player or rotate that enters destroys it and asks
 * GameManagement for the food sound and 150 health.
 */
using UnityEngine;

public class ControlHeathItem : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "player" || other.tag == "rotate")
        {
            Destroy(gameObject);
            GameObject.Find("GameManagement").SendMessage("INeedAudioFoodItem");
            GameObject.Find("GameManagement").SendMessage("OnAddHeathFI", 150);
        }
    }
}
