/*
 * Ends a game once: unless immortal or already over, GameOverTask sets the static flag, saves the
 * score and updates stats with the stored high score, score and game time. It then flashes the
 * camera background toward a lighter colour three times before handing off to Manage.DoGameOver.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class GameOverManager : MonoBehaviour {
	
	public static GameOverManager Instance = null;
	
	private Camera mainCamera;
	
	public static bool gameOver;

	private Color cameraDefaultColor;
	private Color targetColor;
	
	
	void Awake() {
		
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad (this.gameObject);
		} else if (Instance != this) {
			Destroy (gameObject);
		}
		
		// Runs in duplicates too, so any new copy resets the flag even though it is then
		// destroyed.
		gameOver = false;
	}
	
	
	void Start() {
		
		mainCamera = Camera.main;

		cameraDefaultColor = mainCamera.backgroundColor;
		
		// Each channel is raised by 0.156 with alpha 1; black becomes (0.156, 0.156, 0.156).
		targetColor = new Color (cameraDefaultColor.r + 0.156f, cameraDefaultColor.g + 0.156f, cameraDefaultColor.b + 0.156f);
	}
	
	
	
	public void GameOverTask(float gameTime) {
        
        if (!ConditionManager.immortal && !gameOver) {

			gameOver = true;
			
			ScoreManager.current.SaveData ();
			
			StatsManager.Instance.UpdateStats (PlayerPrefs.GetInt (CONSTANT.KEY_HS), ScoreManager.score, gameTime); 

			CameraAnim ();
			
		}
			
	}
	
	
	void CameraAnim() {
		// The manager outlives its scene: the camera and its colours are read again for each game.
		Start ();
		StartCoroutine(CameraLerp(cameraDefaultColor, targetColor, 3, 10));
	}

	//Code for Color Transition
    IEnumerator CameraLerp(Color start, Color end, int shakeAmount, float speed, System.Action callback = null) {
		for (int x = 0; x < shakeAmount; x++) {
			// i grows by deltaTime × speed, so each half lasts about 1/speed s: 0.1 s at speed 10,
			// about 0.6 s for three shakes.
			for (float i = 0f; i < 1f; i += Time.deltaTime * speed) {
				mainCamera.backgroundColor = Color.Lerp(start, end, i);
				yield return null;
			}
			for (float i = 0f; i < 1f; i += Time.deltaTime * speed) {
				mainCamera.backgroundColor = Color.Lerp(end, start, i);
				yield return null;
			}
		}
		if (callback != null) {
            callback();
        }
        Manage.Instance.DoGameOver ();
    }

}
