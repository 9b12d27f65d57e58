/*
 * Scrolls the renderer's texture horizontally to time.time times speed each frame, and freezes the
 * offset once OnSetEndGame is called.
 */
using UnityEngine;

public class AnimationBackground : BaseBehaviour
{
    public float speed;

    private bool endGame;

    private void Start()
    {
    }

    public void OnSetEndGame()
    {
        endGame = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(!endGame)
            GetComponent<Renderer>().material.mainTextureOffset = new Vector2(time.time * speed, 0);
    }
}
