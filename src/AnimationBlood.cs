/*
 * Animates a sprite sheet by moving the material's texture window each frame, based on the time
 * since its clock started. With hasAutoEnd set on row 0, once the window passes 0.65 of the sheet
 * width it sends OnDeactive to the parent and resets the clock.
 */
using UnityEngine;

public class AnimationBlood : MonoBehaviour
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
        // Zero means the clock has not started, so the first Update, and the first one after an
        // auto end, starts timing from now.
        if (lastTime == 0)
            lastTime = Time.time;

        currentTime = Time.time - lastTime;
        SetSpriteAnimation(colCount, rowCount, rowNumber, colNumber, totalCells, fps);

        if (rowNumber == 0 && hasAutoEnd)
        {
            if (offset.x > 0.65f)
            {
                lastTime = 0;
                transform.parent.SendMessage("OnDeactive");
            }
        }
    }

    void SetSpriteAnimation(int colCount, int rowCount, int rowNumber, int colNumber, int totalCells, int fps)
    {
        // Example with 4x4 cells at 10 fps: 0.25 s gives index 2, which is column 2 and an x
        // offset of 0.5. The y offset counts rows down from the top of the texture.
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
