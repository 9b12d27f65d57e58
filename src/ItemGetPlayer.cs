using UnityEngine;

/// <summary>
/// Holds no behaviour.
/// </summary>
public class ItemGetPlayer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void Update () {
	
	}

}
