/*
 * Animates an item's sprite sheet. Row 1 is played after OnSetRowNumber, and once its frame passes
 * 0.65 of the sheet width it sends OnDestroySelf to the root, or to the parent when useParent is
 * set.
 */
using UnityEngine;

public class AnimationItems : MonoBehaviour
{
    public int colCount =  4;
    public int rowCount =  4;
    public int rowNumber;
    public int colNumber;
    public int totalCells =  4;
    public int fps =10;
    public bool hasChange;
    public bool useParent;
    
    private Vector2 offset;
    private float currentTime;
    private float lastTime;

    void Update()
    {
        currentTime = Time.time - lastTime;
        SetSpriteAnimation(colCount, rowCount, rowNumber, colNumber, totalCells, fps);

        // The check repeats every frame while it holds, so OnDestroySelf can be sent more than
        // once before the object is gone.
        if (rowNumber == 1)
        {
            if (offset.x > 0.65f)
            {
                if(!useParent)
                    transform.root.SendMessage("OnDestroySelf");
                else
                    transform.parent.SendMessage("OnDestroySelf");
            }
        }
    }

    public void OnSetRowNumber(int numb)
    {
        lastTime = Time.time - 0.25f;
        // With fps 3 and the 0.25 s backdate, playback starts at index 0. Index 3, the 0.75 column
        // that ends row 1, arrives at 1 s on the clock, about 0.75 s after this call.
        OnSetFps(3);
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
