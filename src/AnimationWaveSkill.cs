/*
 * Plays a wave sprite sheet. The first time the frame's x offset passes 0.83 of the sheet width,
 * it sends OnWaveEnded to the root, where ControlSkillWave destroys the wave.
 */
using UnityEngine;

public class AnimationWaveSkill : MonoBehaviour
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
    /// <summary>
    /// Limits OnWaveEnded to a single send, even while later frames stay past the threshold.
    /// </summary>
    private bool callOne;

    void Update()
    {
        currentTime = Time.time - lastTime;
        SetSpriteAnimation(colCount, rowCount, rowNumber, colNumber, totalCells, fps);

        
        if (!callOne)
        {
            if(offset.x > 0.83)
            {
                callOne = true;
                transform.root.gameObject.SendMessage("OnWaveEnded");
            }
        }
    }

    void Start()
    {
        // Backdating by 0.15 s starts at index 1 at the default 10 fps, since 1.5 rounds down.
        lastTime = Time.time - 0.15f;
    }

    public void OnSetRowNumber(int numb)
    {
        // A row change backdates by 0.25 s instead, starting at index 2 at 10 fps.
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
