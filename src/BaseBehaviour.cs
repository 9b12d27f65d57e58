/*
 * Gives subclasses a time property that looks up this object's Chronos Timeline on each access.
 */
using UnityEngine;
using Chronos;

public class BaseBehaviour : MonoBehaviour
{
    public Timeline time
    {
        get
        {
            return GetComponent<Timeline>();
        }

    }


}
