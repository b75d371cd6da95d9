/*
 * Keeps one blast sprite across scenes and, on request, moves it to a point and plays it: over
 * blastTime it grows from the start to the end scale while fading from white to transparent, then
 * hides.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlastManager : MonoBehaviour {
	

	public static BlastManager Instance;

	
	
	public GameObject blast;
	private SpriteRenderer blastRend;
	
	
	void Awake() {
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad (this.gameObject);
		} else if (Instance != this) {
			Destroy (gameObject);
		}
	}
	
	void Start() {
		blastRend = blast.GetComponent<SpriteRenderer> ();
		
		if (blast.activeInHierarchy) {
			blast.SetActive (false);
		}
	}
	
	
	public void BlastAnimation(Vector3 pos){
		
		blast.transform.position = pos;
		blastRend.color = ColorManager.myWhite;
		blast.SetActive (true);
		
		StartCoroutine (BlastAnimation ());
	}
	
	
	IEnumerator BlastAnimation(){
		
		float t = 0f;

		float givenTime = ConditionManager.blastTime;
		
		
		while(t <= givenTime){
			t += Time.deltaTime;
		
			float percentage = t / givenTime;

			// Lerp clamps past 1; with defaults at t 0.25 the scale is (3,3,1) and alpha 0.5,
			// ending at (5,5,1) and 0.
			blast.transform.localScale = Vector3.Lerp (ConditionManager.blastStartScale, ConditionManager.blastEndScale, percentage);
			blastRend.color = Color.Lerp(ColorManager.myWhite,ColorManager.myWhiteZeroAlpha,percentage);
			
			
			yield return null;

		}
		
		blast.SetActive (false);
		
	}
}
