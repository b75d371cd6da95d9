/*
 * Shakes objectToShake sideways for time seconds and then restores its starting position;
 * isRunning makes calls during a shake do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shaker : MonoBehaviour {

	public static Shaker Instance;
	
	public GameObject objectToShake;
	public float speed;
	public float amount;
	public float time;
	
	
	private bool isRunning;
	
	void Awake() {
		if (Instance == null) {
			Instance = this;
		}
	}
	
	
	public void Shake() {
		
		if (!isRunning) {
			StartCoroutine (Shaking ());
		}
		
	}
	
	IEnumerator Shaking() {
		
		isRunning = true;
		
		float t = 0f;
		
		Vector3 initPos = objectToShake.transform.position;
		
		while (t < time) {
			
			t += Time.deltaTime;

			Vector3 nextPos = objectToShake.transform.position;

			// The offset adds up frame by frame, each step between -1 and 1 units, so the object
			// drifts until the final reset.
			nextPos.x += Mathf.Sin (Time.time*speed*amount);
			
			objectToShake.transform.position = nextPos;
			
			yield return null;
		}
		
		objectToShake.transform.position = initPos;
		
		isRunning = false;
		
	}
}
