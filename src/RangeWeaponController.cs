using UnityEngine;

/// <summary>
/// The pooled venom shot from RangePool (tag Range). Like the pooled enemies, it goes back to its
/// pool reset instead of being destroyed.
/// </summary>
public class RangeWeaponController : MonoBehaviour {

	public void OnDestroyThis(){
		gameObject.SetActive (false);
		transform.position = Vector3.zero;
		GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
	}
}
