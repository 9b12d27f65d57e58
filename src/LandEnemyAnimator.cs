/*
 * Passes an animation event on to OnDestroyThis of the EnemyLandController on this object or its
 * nearest parent.
 */
using UnityEngine;

public class LandEnemyAnimator : MonoBehaviour {

	public void OnDestroyLandEnemy(){
		gameObject.GetComponentInParent<EnemyLandController> ().OnDestroyThis ();
	}
}
