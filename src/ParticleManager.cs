using UnityEngine;
using System.Collections;

/// <summary>
/// Sits on the object tagged Particles. Each Play puts its effect prefab into the scene at the
/// asked place and removes it once effectDuration is up.
/// </summary>
public class ParticleManager : MonoBehaviour {
	public GameObject blackFireball;
	public GameObject spikyAura;
	public GameObject fire;
	public GameObject bossBlood;
	public GameObject fireNormal;
	public GameObject snow;
	public GameObject rain;
	public GameObject explosion;
	public GameObject bloodHeavy;
	public float effectDuration = 2f;
	public float fireballSpeed = 10f;

	/// <summary>
	/// The fireball flies straight at the target's position, moving on each frame.
	/// </summary>
	public void PlayBlackFireball(Vector3 position, GameObject target){
		GameObject fireball = Play (blackFireball, position);
		StartCoroutine (SendToTarget (fireball.transform, target.transform));
	}

	public void PlaySpikyAura(Vector3 position){
		Play (spikyAura, position);
	}

	public void PlayFire(Vector3 position){
		Play (fire, position);
	}

	public void PlayBossBlood(Vector3 position){
		Play (bossBlood, position);
	}

	public GameObject PlayAndGetFireNormal(Vector3 position){
		return Play (fireNormal, position);
	}

	public void PlaySnow(Vector3 position){
		Play (snow, position);
	}

	public void PlayRain(Vector3 position){
		Play (rain, position);
	}

	public void PlayExplosion(Vector3 position){
		Play (explosion, position);
	}

	public void PlayBloodHeavy(Vector3 position){
		Play (bloodHeavy, position);
	}

	private GameObject Play(GameObject effect, Vector3 position){
		GameObject instance = Instantiate (effect, position, effect.transform.rotation) as GameObject;
		Destroy (instance, effectDuration);
		return instance;
	}

	IEnumerator SendToTarget(Transform fireball, Transform target){
		while (fireball && fireball.position != target.position) {
			fireball.position = Vector3.MoveTowards (fireball.position, target.position, fireballSpeed * Time.deltaTime);
			yield return null;
		}
	}
}
