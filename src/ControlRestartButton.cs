/*
 * A touch hides the texture and loads InMode; a touch ending anywhere restores half opacity.
 */
using UnityEngine;

public class ControlRestartButton : MonoBehaviour
{
    void OnTouchEndedAnyWhere()
    {
        GetComponent<GUITexture>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }

    void OnTouchBegan()
    {
        GetComponent<GUITexture>().color = new Color(0.5f, 0.5f, 0.5f, 0f);
        Application.LoadLevel("InMode");
    }
}
