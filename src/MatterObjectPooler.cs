/*
 * Same pool as the anti-matter one, for matter balls: pooledAmount inactive copies made in Start,
 * the first inactive one handed out, and a new kept copy when all are busy and willGrow is set,
 * else null.
 */
using System.Collections.Generic;
using UnityEngine;

public class MatterObjectPooler : MonoBehaviour {

	public static MatterObjectPooler current;
	public GameObject pooledObject;
	public int pooledAmount;
	private List <GameObject> pooledObjects;
	public bool willGrow = true;

	void Awake() {
		current = this;
	}

	void Start () {
		pooledObjects = new List <GameObject>();

		for (int i = 0; i<pooledAmount;i++) {
			GameObject obj = Instantiate(pooledObject);
			obj.SetActive(false);
			pooledObjects.Add(obj);
		}
	}

	public GameObject GetPooledObject() {

		for (int i=0; i <pooledObjects.Count;i++) {
			if (!pooledObjects[i].activeInHierarchy) {
				return pooledObjects[i];
			}
		}

		if (willGrow) {
			GameObject obj = Instantiate(pooledObject);
			pooledObjects.Add(obj);
			return obj;
		}

		return null;
	}
}
