/*
 * Drives the character's sprite sheet and turns its frames into attack events. Row 3 is the melee
 * row: OnSetRowNumber(3) arms a clock restart, and Update switches the melee area by frame
 * position. When the melee row ends, Update restores the remembered row at 8 fps. Ranged shots are
 * armed by OnSetHasRanger, and in advanced mode also by OnRangedBttnTouched, then fired once by
 * Update. With hasController false, row changes and all these messages stop.
 */
using UnityEngine;

public class AnimationTexture : MonoBehaviour
{
    public int rowNumber  = 0;
    public int colNumber  = 0;
    /// <summary>
    /// Row to return to after the melee row ends; it is never 3.
    /// </summary>
    private int rowOld    = 0;
    private int meleeFrameCount;
    public int colCount   = 8;
    public int rowCount   = 4;
    public int totalCells = 8;
    public int fps        = 10;
    
    private Vector2 offset;
    private float useTimer = 0;
    private float oldTimer = 0;

    private bool hasSetTime;
    private bool hasRanger;
    private bool hasController;

    public bool isAdvancedMode = false;
    public bool advancedShootRangedWeapon = false;
    public bool advancedMeleeWeapon = false;

    private bool checkRangedWeapon = false;
    private bool checkMeleeWeapon = false;
    private bool checkTimes = false;

    private bool isMeleePlaying;

    
    void Start()                                                      
    {
        hasController = true;

        // GameMode 1 selects advanced mode; any other value, or no saved value, selects normal
        // mode.
        if (PlayerPrefs.GetInt("GameMode", 0) == 1)
        {
            isAdvancedMode = true;
        }
        else
        {
            isAdvancedMode = false;
        }

    }

    void OnSetController(bool f)
    {
        hasController = f;
    }

    void Update()
    {
        
        if(hasSetTime)
        {
            hasSetTime = false;
            // Backdating by 0.25 s starts melee past its first frames, at index 2 when fps is 10.
            oldTimer = Time.time - 0.25f;
            isMeleePlaying = true;
        }
            
        useTimer = Time.time - oldTimer;
        SetSpriteAnimation(colCount, rowCount, rowNumber, colNumber, totalCells, fps);

        if (hasController) 
        {
            if (rowNumber == 3)
            {
                if (!hasRanger)
                {
                    // With 8 columns, x above 0.35 means column 3 or later, so while hasRanger is
                    // false the melee area turns on from the fourth frame.
                    if (offset.x > 0.35f && offset.x < 1f)
                    {
                        transform.root.SendMessage("OnSetActiveMele", true);
                    }
                    else if (offset.x > 1)
                    {
                        transform.root.SendMessage("OnSetActiveMele", false);
                    }
                }

                // Column 7 at 0.875, or x of 0 after the index wraps, ends the melee and returns
                // to rowOld.
                if (offset.x > 0.8 || offset.x == 0)
                {
                    isMeleePlaying = false;
                    OnSetFps(8);
                    rowNumber = rowOld;
                }
   
            }
            else
            {
                // Outside melee, the root's AreaMele child is looked up every frame and switched
                // off if it is still active.
                if (transform.root.FindChild("AreaMele").gameObject.activeSelf)
                {
                    transform.root.SendMessage("OnSetActiveMele", false);
                }
            }

            if (hasRanger)
            {
                // Normal mode fires as soon as a shot is armed. Advanced mode also waits for a
                // ranged button touch, and clears both flags so each shot needs fresh arming.
                if (!isAdvancedMode)
                {
                    if (checkTimes)
                    {
                        checkTimes = false;
                        transform.root.SendMessage("CallRangerAudio");
                        transform.root.SendMessage("OnCallRangerWeapon");
                    }
                }
                else
                {
                    if (checkTimes && checkRangedWeapon)
                    {
                        checkTimes = false;
                        checkRangedWeapon = false;
                        transform.root.SendMessage("CallRangerAudio");
                        transform.root.SendMessage("OnCallRangerWeapon");
                    }
                }
            }
        }
    }

    public void OnSetHasRanger(bool hasRangeWeapon)
    {
        hasRanger = hasRangeWeapon;

        if (hasRangeWeapon)
        {
            checkTimes = true;
        }
        
    }

    public void OnRangedBttnTouched(bool rangedTouched)
    {
        advancedShootRangedWeapon = rangedTouched;

        if (rangedTouched)
        {
            checkRangedWeapon = true;
        }
    }

    public void OnSetRowNumber(int numb)
    {
        if(hasController)
        {
            if(numb == 3)
            {
                transform.root.SendMessage("CallMeleAudio");
                hasSetTime = true;
                rowOld = rowNumber;
                // Entering melee while already in it would make melee the return row and repeat
                // it, so row 1 is used instead.
                if (rowOld == 3)
                    rowOld = 1;
            }
            rowNumber = numb;
        }
        
    }

    public void OnSetFps(int fp)
    {
        fps = fp;
    }

    void SetSpriteAnimation(int colCount, int rowCount, int rowNumber, int colNumber, int totalCells, int fps)
    {
        int index = Mathf.FloorToInt(useTimer * fps);
        index %= totalCells;
        Vector2 size = new Vector2(1.0f / colCount, 1.0f / rowCount);
        float v = index % colCount;
        float u = index / colCount;

        offset = new Vector2((v + colNumber) * (size.x), 1.0f - size.y - (u + rowNumber) * size.y);
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
        GetComponent<Renderer>().material.SetTextureScale("_MainTex", size);

        if (isMeleePlaying)
        {
            meleeFrameCount++;
        }

    }

}
