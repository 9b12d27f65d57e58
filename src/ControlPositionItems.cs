/*
 * Moves the object to a given z position on the road, keeping its x and y.
 */
using UnityEngine;

public class ControlPositionItems : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    
    }
    
    public void OnSetPosInRoad(float f)
	{
		transform.position = new Vector3 (transform.position.x, transform.position.y, f);
    }
}
