using UnityEngine;

/// <summary>
/// This class has no behaviour yet.
/// </summary>
public class ComboController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
