/*
 * Drives a pooled matter ball: each enable restores its look, sprite and upward launch, and Update
 * integrates velocity and gravity per frame. Trigger hits decide its end by layer: 9 scores and
 * fades it, 8 deflects it by relative position and fades it, and 10 collects a star. 11 ends the
 * game unless a layer 9 or 8 hit came first. Every ending disables the ball, which parks it for
 * reuse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MatterManager : MonoBehaviour {
	
	private Vector3 nextPos;
	
	public float velocityX;
	public float velocityY;
	public float gravity;
	public float drag;
	
	private SpriteRenderer rend;
	
	public static bool revived = false;

	/// <summary>
	/// Set by layer 9 and 8 hits and cleared on enable; while set, a layer 11 contact is ignored.
	/// </summary>
	private bool collidedWithAntiMatter;

	private Color defaultColor;

	public TrailRenderer tr;

	private Collider2D cd;
	
	void OnEnable () {
		if (rend == null) {
			rend = GetComponent<SpriteRenderer> ();
			
			defaultColor = new Color (rend.color.r, rend.color.g, rend.color.b);
			
			cd = GetComponent<Collider2D> ();
		}
		
		rend.color = defaultColor;
		// Reassigned on every enable so a changed player selection shows on the next reuse.
		rend.sprite = CharacterManager.Get (PlayerPurchaseManager.Instance.GetLastSelectedPlayer()).Sprite;

		cd.enabled = true;

		collidedWithAntiMatter = false;
		
		tr.enabled = true;

		velocityX = 0f;
		// Launch: vy 280 against gravity -280 peaks after about 1 s, 140 units above the start
		// (280² / 560).
		velocityY = 280f;
		gravity =  -280f;

		drag = 0f;
	}
	
	void Start () {
		rend.sprite = CharacterManager.Get(PlayerPurchaseManager.Instance.GetLastSelectedPlayer()).Sprite;
	}
	
	void OnDisable () {
		
		gameObject.transform.position = ConditionManager.matterPosition;
		
	}
	void Update ()
    {
        nextPos = gameObject.transform.position;
		
		// Position moves with the velocity from before this frame's gravity step, so the exact
		// path depends a little on frame rate.
		nextPos.x += velocityX*Time.deltaTime;
		nextPos.y += velocityY*Time.deltaTime;
		
		velocityX += drag*Time.deltaTime;
		velocityY += gravity*Time.deltaTime;
		
		gameObject.transform.position = nextPos;
	}
	
	
	
	
	IEnumerator OnBounce(Collider2D coll, Vector3 pos){

		float t = 0f;

		float givenTime = ConditionManager.colorLerpTime; // seconds

		float maxAlpha = 1f;
		float minAlpha = 0f;

		while (t <= givenTime) {
			t += Time.deltaTime; // seconds

            float percentage = t / givenTime;

			float alpha = Mathf.Lerp (maxAlpha, minAlpha, percentage);
			rend.color = new Color(defaultColor.r, defaultColor.g, defaultColor.b, alpha);

			yield return null;
		}  
	}
	
	
	IEnumerator OnTriggerEnter2D (Collider2D coll) {
		
		if (coll.gameObject.layer == 9) {
			
			tr.Clear ();
			tr.enabled = false;
			cd.enabled = false;

			collidedWithAntiMatter = true;
			
			AudioManager.Instance.PlayAudio(AudioType.BallSound);

			velocityY = -velocityY;
			gravity = -gravity;
			
			ParticleSystemManager.current.Blast (gameObject.transform.position);
			
			ScoreManager.current.UpdateScore ();
			
			BlastManager.Instance.BlastAnimation (gameObject.transform.position);
			
			// Score, sound and blasts fire at the contact position; the ball is disabled only
			// after the fade.
			yield return StartCoroutine (OnBounce (coll, gameObject.transform.position));
			
			gameObject.SetActive (false);
		}
		else if (coll.gameObject.layer == 11 && !collidedWithAntiMatter)
		{
			tr.Clear ();
			tr.enabled = false;
			cd.enabled = false;

			ParticleSystemManager.current.BlastAtBorder (gameObject.transform.position);
			
			// Once a game over has started, later border hits skip the sound and the task.
			if (!GameOverManager.gameOver) {
				AudioManager.Instance.PlayAudio (AudioType.GameOver);
				GameOverManager.Instance.GameOverTask (Time.timeSinceLevelLoad);
			}
			
			gameObject.SetActive (false);
		}
		else if (coll.gameObject.layer == 8)
		{
			tr.Clear ();
			tr.enabled = false;
			cd.enabled = false;
			
			collidedWithAntiMatter = true;
			
			AudioManager.Instance.PlayAudio(AudioType.BallSound);
			
			CheckPosition (gameObject.transform.position, coll.gameObject.transform.position);

			ParticleSystemManager.current.Blast (gameObject.transform.position);


			BlastManager.Instance.BlastAnimation (gameObject.transform.position);
			
			yield return StartCoroutine (OnBounce (coll, gameObject.transform.position));
			
			
			gameObject.SetActive (false);
		}
		else if (coll.gameObject.layer == 10) 
		{
			tr.Clear ();
			tr.enabled = false;
			cd.enabled = false;
			
			ScoreManager.current.UpdateStar ();
			AudioManager.Instance.PlayAudio(AudioType.starSound);

			
			ParticleSystemManager.current.BlastAtStar (coll.gameObject.transform.position);
			
			// Star and ball vanish at once, with no fade.
			coll.gameObject.SetActive (false);
			gameObject.SetActive (false);
		}
	}
	
	/// <summary>
	/// Deflects by where the other object sits. Vertical speed is halved and reversed whenever the
	/// y values differ; when x also differs, sideways speed becomes 20 times the x gap, pointing
	/// away, and gravity is halved when the other is above. E.g. own (0,0), other (2,5), vy 200
	/// gives vx -40, vy -100 and gravity halved. Equal y changes nothing.
	/// </summary>
	private void CheckPosition(Vector3 positionOwn, Vector3 positionOther){
		 
		if(positionOwn.x == positionOther.x)
		{
			
			if( positionOwn.y < positionOther.y)
			{
				velocityY = -velocityY/2f;
			}
			else if(positionOwn.y > positionOther.y)
			{
				velocityY = -velocityY/2f; 
			}
		}
		
		else if(positionOwn.x < positionOther.x) {
			
			if( positionOwn.y < positionOther.y)
			{				
				velocityX = -20f*(positionOther.x-positionOwn.x);
				velocityY = -velocityY/2f;
				gravity = gravity/2f;
			}
			
			else if(positionOwn.y > positionOther.y)
			{
				velocityX = -20f*(positionOther.x-positionOwn.x);
				velocityY = -velocityY/2f;  
			}
		}
		else if (positionOwn.x > positionOther.x)
		{
			
			if(positionOwn.y < positionOther.y)
			{

				velocityX = 20f*(positionOwn.x - positionOther.x);
				velocityY = -velocityY/2f;
				gravity = gravity/2f;
			}
			else if(positionOwn.y > positionOther.y)
			{
				velocityX = 20f*(positionOwn.x-positionOther.x);
				velocityY = -velocityY/2f;
			}
		}
		
		
	}
}
