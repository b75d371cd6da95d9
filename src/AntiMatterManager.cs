/*
 * Moves a pooled anti-matter object each frame with hand-integrated velocity and gravity,
 * reflecting it off the left and right screen edges. OnEnable resets its look and launch values
 * for every reuse, and OnDisable parks it. A trigger hit on layer 8 fades it out, raises
 * SpawnManager's flag and disables it. A hit on layer 11 bursts particles and starts the game over
 * unless one is already under way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AntiMatterManager : MonoBehaviour {
	
	private Vector3 nextPos;

	private float velocityX;
	private float velocityY;
	private float gravity;
	private float drag;
	
	private SpriteRenderer rend;

	public static bool revived = false;

	private Color defaultColor;

	public TrailRenderer tr;

	private Collider2D cd;
	
    private float height;
    private float width;
    
    void Start ()
    {
        var cam = Camera.main;

        height = cam.orthographicSize; 
        // Half-width of the orthographic view in world units; flooring and subtracting one puts
        // the bounce line at least a unit inside the edge, e.g. size 5 at aspect 1.78 gives 8.9,
        // then 8, then 7.
        width =height * cam.aspect;
        
        width = Mathf.Floor (width);
        width--;
    }
	
	void OnEnable () {
		
		if (rend == null) {
            rend = GetComponent<SpriteRenderer> ();
			
			// The three-argument colour has alpha 1, so each reuse starts opaque even after a
			// fade.
			defaultColor = new Color (rend.color.r, rend.color.g, rend.color.b);
			
			cd = GetComponent<Collider2D> ();
        }
		
		rend.color = defaultColor;
		
		tr.enabled = true;
		cd.enabled = true;

		// Random sideways speed between -80 and 80, with a small upward push and strong downward
		// gravity.
		velocityX = Random.Range (-80f, 80f);
		velocityY = 10f;
		gravity = -150f;


		drag = 0f;
	}
	void OnDisable () {
		gameObject.transform.position = ConditionManager.antiMatterPosition;
	}
	
	
	void Update ()
    {
        nextPos = gameObject.transform.position;

		nextPos.x += velocityX * Time.deltaTime;
		nextPos.y += velocityY * Time.deltaTime;

		velocityX += drag * Time.deltaTime;
		velocityY += gravity * Time.deltaTime;
		
		if (nextPos.x > width) {

			// Reverses and speeds up by 5 while nudging 2 units back inside, so the next frame
			// does not flip it again; 60 becomes -65.
			velocityX = -velocityX-5f;
			nextPos.x += -2f;
		}
		if (nextPos.x < -width) {
			velocityX = -velocityX+5f;
			nextPos.x += 2f;
		}
		
		gameObject.transform.position = nextPos;
	}
	
	IEnumerator OnTriggerEnter2D(Collider2D coll){
		
		if (coll.gameObject.layer == 8) {

			tr.Clear ();
			tr.enabled = false;
			// Turning off the collider stops further triggers while the fade runs.
			cd.enabled = false;

			velocityY = -velocityY;
			gravity = -gravity;
			velocityX = -velocityX;
			
			yield return StartCoroutine (OnBounce ());
			
			SpawnManager.creatingAntiMatter = true;

			gameObject.SetActive (false);
		}
		else if (coll.gameObject.layer == 11)
		{
			tr.Clear ();
			tr.enabled = false;
			cd.enabled = false;
			
			ParticleSystemManager.current.BlastAtBorder (gameObject.transform.position);

            if (!GameOverManager.gameOver)
            {
				AudioManager.Instance.PlayAudio (AudioType.GameOver);
				GameOverManager.Instance.GameOverTask (Time.timeSinceLevelLoad);
			}
			
			gameObject.SetActive (false);
		}
		
	} 
	
	IEnumerator OnBounce(){

		float t = 0f;

		float givenTime = ConditionManager.colorLerpTime; // seconds

		float maxAlpha = 1f;
		float minAlpha = 0f;

		while (t <= givenTime) {
			t += Time.deltaTime; // seconds

			float percentage = t / givenTime;

			float alpha = Mathf.Lerp (maxAlpha, minAlpha, percentage);
			// Lerp clamps, so the final frame, where t overshoots givenTime, still lands on alpha
			// 0.
			rend.color = new Color(defaultColor.r, defaultColor.g, defaultColor.b, alpha);

			yield return null;
		}    
	}
	
	
	private void CheckPosition(Vector3 position, ContactPoint2D contact){
		 
		if(position.x < contact.point.x)
		{
			if(position.y < contact.point.y)
			{				
				velocityX = -velocityX;				
				velocityY = -velocityY;
				gravity = -gravity; 			
			} 
			else if(position.y > contact.point.y)
			{
				velocityX = velocityX + 0.25f * velocityX;
				velocityY = velocityY + 0.25f * velocityY; 
			}
		}
		else if(position.x > contact.point.x)
		{
			if(position.y < contact.point.y)
			{
				velocityX = -velocityX;
				velocityY = -velocityY;
				gravity = -gravity; 	
			}
			else if(position.y > contact.point.y)
			{
				velocityX = velocityX + 0.25f * velocityX;
				velocityY = velocityY + 0.25f * velocityY;
			}
		}
	}
}
