/*
 * Shows a pulsing star at a random spot for 2 seconds at random times. Each pass picks a show time
 * inside an 8-second window, and hiding the star schedules the next window. Example: the first
 * window runs from 5 to 13 seconds after load; a show at 9.4 hides at 11.4, and the next window
 * runs from 13 to 21.
 */
using UnityEngine;

public class StarManager : MonoBehaviour {

	public GameObject star;
	private float starShowTime;
	private float starHideTime;
	private float startTime;
	public float sceneTime;
	private bool starShow;
	private bool starHide;
	private bool animateStar;
	private float rate = 15f;
	private Vector3 maxScale = new Vector3 (9f, 9f, 1f);
	private Vector3 minScale = new Vector3 (7f, 7f, 1f);
	private Vector3 nextScale;
	private Vector3 newPos;
	private float height;
	private float width;


	private void Start () {
		startTime		= 5f;
		star.SetActive (false);
		GenerateRandomTime ();
		Camera cam = Camera.main;
		height = cam.orthographicSize;
		width = height * cam.aspect;
		// Half the visible width in world units, floored, minus 6. Example: orthographic size 80
		// with aspect 0.5625 gives 45, which becomes 39.
		width = Mathf.Floor (width);
		width -= 6;
	}

	private void Update () {
		sceneTime = Time.timeSinceLevelLoad;
		// Passes from 0.2 seconds before the planned show time on, so a slow frame cannot skip it.
		if (starShowTime <= (sceneTime + 0.2f) && starShow) {
			starShow = false;
			Vector2 pos = RandomPosition ();
			// make the pos clamped so that it stays on screen
			newPos	=	new Vector3 (pos.x, pos.y);

			star.transform.position = newPos;
			star.SetActive (true);
			animateStar = true;
			starHide = true;	 
		}
		if (starHideTime <= (sceneTime + 0.2f) && starHide) {
			animateStar = false;
			starHide = false;
			star.SetActive (false);
			GenerateRandomTime ();
		}
		if (animateStar) {
			nextScale = star.transform.localScale;
			nextScale.x += (rate) * Time.deltaTime;
			nextScale.y += (rate) * Time.deltaTime;
			star.transform.localScale = nextScale;
			// Past either bound the scale is clamped and the 15-per-second growth is reversed, so
			// the star pulses between 7 and 9.
			if (nextScale.x > maxScale.x) {
				rate = -rate;
				star.transform.localScale = maxScale;
			}
			if (nextScale.x < minScale.x) {
				rate = -rate;
				star.transform.localScale = minScale;
			}
		}
	}

	private void GenerateRandomTime () {
		starShowTime	= Random.Range (startTime, startTime + 8);
		starHideTime	= starShowTime + 2;
		startTime	+=	8;
		starShow		=	true;
	}

	private Vector2 RandomPosition () {
		float posX, posY;
		// check if the star is shouln't get inside the character
		while (true) {
			posX	= Random.Range (-width, width);
			posY	= Random.Range (0f, 78f);
			// Points with y from 1 to 42 or x from -21 to 21 are rejected and redrawn, so width
			// must exceed 21 for the loop to end.
			if ((posY >= 1 && posY <= 42) || (posX >= -21 && posX <= 21)) {
				
			} else break;
		}
		
		return new Vector2 (posX, posY);
	}
}
