/*
 * On touch, hides the button texture and loads the InMode scene.
 */
using UnityEngine;

public class GetTouchReplay : MonoBehaviour {
    // Use this for initialization
    void Start()
    {

    }

    void OnTouchBegan()
    {
        gameObject.GetComponent<GUITexture>().color = new Color(0.5f, 0.5f, 0.5f, 0);
        Application.LoadLevel("InMode");
    }

    void OnTouchEndedAnyWhere()
    {

    }
}
