using UnityEngine;

/// <summary>
/// Only DestroyGameObject has behaviour. The other methods are empty.
/// </summary>
public class EnemyController : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {	
	}
	
	// Update is called once per frame
	void Update () 
    {	
	}

    /// <summary>
    /// Kondisi ketika Enemy Kena serangan
    /// </summary>
    public void OnEnemyHit()
    {
    }

    private void DestroyGameObject()
    {
        Destroy(gameObject);
    }
}
