/*
 * Plays an explosion sprite sheet timed against lastTime. On row 0 it sends OnDestroySelf to the
 * root once the frame reaches the 0.75 column. OnSetRowNumber and OnSetFps let other objects
 * restart or retime it.
 */
using UnityEngine;

public class AnimationExplosion : MonoBehaviour
{
    public int colCount =  4;
    public int rowCount =  4;
    public int rowNumber;
    public int colNumber;
    public int totalCells =  4;
    public int fps =10;
    public bool hasChange;
    
    private Vector2 offset;
    private float currentTime;
    private float lastTime;

    void Update()
    {
        // Until OnSetRowNumber runs, lastTime stays 0, so the frame shown depends on total game
        // time rather than on when this object appeared.
        currentTime = Time.time - lastTime;
        SetSpriteAnimation(colCount, rowCount, rowNumber, colNumber, totalCells, fps);

        // Row 0 destroys the root once it reaches the column at 0.75, which with 4 columns is
        // the last cell.
        if (rowNumber == 0)
        {
            if (offset.x >= 3/4f)
                transform.root.SendMessage("OnDestroySelf");
        }
    }

    public void OnSetRowNumber(int numb)
    {
        // Backdating by 0.25 s skips the first frames, so at 10 fps playback starts at index 2.
        lastTime = Time.time - 0.25f;
        rowNumber = numb;
    }

    public void OnSetFps(int fp)
    {
        fps = fp;
    }

    void SetSpriteAnimation(int colCount, int rowCount, int rowNumber, int colNumber, int totalCells, int fps)
    {
        int index = Mathf.FloorToInt(currentTime * fps);
        index %= totalCells;
        Vector2 size = new Vector2(1.0f / colCount, 1.0f / rowCount);
        float v = index % colCount;
        float u = index / colCount;

        offset = new Vector2((v + colNumber) * (size.x), 1.0f - size.y - (u + rowNumber) * size.y);
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
        GetComponent<Renderer>().material.SetTextureScale("_MainTex", size);

    }

}
