/*
 * Loops a sprite-sheet animation whose column block can be shifted by OnSetColNumber, which
 * ControlCombo sends to pick the graphic for a combo level.
 */
using UnityEngine;

public class AnimationCombo : MonoBehaviour
{
    public int colCount =  4;
    public int rowCount =  4;
    public int rowNumber;
    public int colNumber;
    public int totalCells =  4;
    public int fps =10;
    public bool hasAutoEnd;
    
    private Vector2 offset;
    private float currentTime;
    private float lastTime;

    void Update()
    {
        if (lastTime == 0)
            lastTime = Time.time;

        currentTime = Time.time - lastTime;
        SetSpriteAnimation(colCount, rowCount, rowNumber, colNumber, totalCells, fps);
    }

    /// <summary>
    /// The shift is added to every frame's column, so c=1 with 4-cell frames draws each cell one
    /// column further right.
    /// </summary>
    void OnSetColNumber(int c)
    {
        if(c != colNumber)
        {
            colNumber = c;
        }
    }

    void SetSpriteAnimation(int colCount, int rowCount, int rowNumber, int colNumber, int totalCells, int fps)
    {
        // The index wraps at totalCells, and integer division by colCount gives how many rows past
        // rowNumber the cell lies.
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
