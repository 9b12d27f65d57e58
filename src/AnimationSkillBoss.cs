/*
 * Animates a boss-skill sprite sheet, timed from Start or from the last OnReturnTime or
 * OnSetRowNumber call. With hasEnd set on row 0, it sends OnDestroySelf to the root once the frame
 * passes 0.65 of the sheet width. The other On methods let senders change fps, column shift and
 * cell count while it plays.
 */
using UnityEngine;

public class AnimationSkillBoss : MonoBehaviour
{
    public int colCount =  4;
    public int rowCount =  4;
    public int rowNumber;
    public int colNumber;
    public int totalCells =  4;
    public int fps =10;
    public bool hasEnd;
    
    private Vector2 offset;
    private float currentTime;
    private float lastTime;

    void Start()
    {
        lastTime = Time.time;
    }

    void Update()
    {
        currentTime = Time.time - lastTime;
        SetSpriteAnimation(colCount, rowCount, rowNumber, colNumber, totalCells, fps);

        if(rowNumber == 0)
        {
            if (offset.x > 0.65f)
            {
                if(hasEnd)
                    transform.root.SendMessage("OnDestroySelf");
            }
        }
    }

    /// <summary>
    /// ControlSkillBoss calls this when it shows the end graphic, so that graphic plays from its
    /// first cell.
    /// </summary>
    public void OnReturnTime()
    {
        lastTime = Time.time;
    }

    public void OnSetRowNumber(int numb)
    {
        lastTime = Time.time;
        rowNumber = numb;
    }

    public void OnSetFps(int fp)
    {
        fps = fp;
    }

    public void OnSetColNumber(int c)
    {
        if(c != colNumber)
        {
            colNumber = c;
        }
    }

    public void OnSetTotalCell(int t)
    {
        // A smaller count wraps the index sooner. For example, 2 cells at 10 fps alternate between
        // index 0 and 1 every 0.1 s.
        if (t != totalCells)
        {
            totalCells = t;
        }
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
