using UnityEngine;
using System.Collections.Generic;

public class PoolScript : MonoBehaviour {

	//this class creates a pool of objects so that every time the game requests an object
	//we don't need to instantiate a new one

	public GameObject pooledObject;
	public List<GameObject> pooledObjects;
	public int pooledAmount = 20; //how many objects do we need
	public bool willGrow = true; //should the pool grow if it doesn't have enough objects?

	/// <summary>
	/// Only the first PoolScript to wake becomes Instance; later ones keep their own pools but are
	/// not reachable through Instance.
	/// </summary>
	private static PoolScript instance;
	public static PoolScript Instance {
		get { return instance; }
		set { instance = value; }
	}

	void Awake(){
		if (Instance == null) {
			Instance = this;
		}

	}

	/// <summary>
	/// The list exists only after Start, so GetPooledObject must not be called before this pool's
	/// Start has run.
	/// </summary>
	void Start () {
		//first instantiate the list
		pooledObjects = new List<GameObject>();
		//create as many objects as you want to record in pooledAmount
		for (int i=0; i < pooledAmount; i++)  {
			GameObject obj = Instantiate(pooledObject) as GameObject;
			obj.SetActive(false);
			pooledObjects.Add(obj);
		}
	}

	/// <summary>
	/// Returns an inactive object that the caller must activate. A slot whose object was destroyed
	/// is refilled in place. When every object is in use, it grows by one or returns null if
	/// willGrow is false.
	/// </summary>
	public GameObject GetPooledObject()  {
		for (int i=0; i < pooledObjects.Count; i++)  {
			//if the object in the pool is null intantiate a new one
			if (pooledObjects[i] == null) { 	
				GameObject obj = Instantiate(pooledObject) as GameObject;
				obj.SetActive(false);
				pooledObjects[i] = obj;
				return pooledObjects[i];
			}	
			//search for an available object in the pool
			else if (!pooledObjects[i].activeInHierarchy)  {
				return pooledObjects[i];
			}
		}
		//if there is no available object to get from the pool 
		//and willGrow is true instantiate a new object
		if (willGrow)  {
			// Unlike the objects made above, a grown object is not deactivated, so it starts in
			// whatever active state the prefab has.
			GameObject obj = Instantiate(pooledObject) as GameObject;
			pooledObjects.Add(obj);
			return obj;
		} 
		
		return null;  

	}



}
