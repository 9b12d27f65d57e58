/*
 * Turns a combo count into a column for graphicC.
 */
using UnityEngine;

public class ControlCombo : MonoBehaviour
{
    public GameObject graphicC;

    // Use this for initialization
    void Start()
    {
    }

    void OnDeactive()
    {
        
    }

    /// <summary>
    /// 2 to 4 gives 0, 5 to 7 gives 1, 8 to 11 gives 2, and 12 or more gives 3. For example, 6 hits
    /// shows column 1, and counts below 2 send nothing.
    /// </summary>
    void OnGetCombo(int g)
    {
        if(g >= 2 && g < 5)
        {
            g = 0;
        }
        else if(g >= 5 && g < 8)
        {
            g = 1;
        }
        else if (g >= 8 && g < 12)
        {
            g = 2;
        }
        else if(g >= 12)
        {
            g = 3;
        }
        else
        {
            g = -1;
        }

        if(g >= 0)
        {
            graphicC.SendMessage("OnSetColNumber", g);
        }
    }
}
