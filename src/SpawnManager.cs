/*
 * Spawns pooled matter at the touch's x position and a fixed y, once per press. Whenever other
 * code sets the static creatingAntiMatter, it also spawns one anti-matter after a random delay of
 * 0.4 to 0.8 seconds, at a random x between -50 and 50. Neither spawn does anything when the pool
 * has no free object.
 */
using UnityEngine;
using System.Collections;

public class SpawnManager : MonoBehaviour {

	public static bool creatingAntiMatter = false;
	private bool creatingMatter;
	public bool check = true;
	private void OnEnable () {
		// Clears any request left over from before the object was enabled.
		creatingAntiMatter	=	false;
	}

	private void Update () {
		if (Input.GetMouseButton(0) && check && !GameOverManager.gameOver) {
			// check stays false until the button is released, so holding it down spawns only one
			// matter.
			check = false;
			if (!creatingMatter) {
				creatingMatter = true;
				// convert mouse position into world position
				Vector2 pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				Vector3 newPos = new Vector3 (pos.x, ConditionManager.fixedPointYForMatter);
				// create matter
				CreateMatter (newPos);
				creatingMatter = false;
			}			
		}
		if (Input.GetMouseButtonUp (0) && !check) {
			check = true;
		}
		if (creatingAntiMatter && !GameOverManager.gameOver) {
			// Resetting the flag at once keeps later frames from starting a second coroutine for
			// the same request.
			creatingAntiMatter = false;
			StartCoroutine (WaitAndCreateAntiMatter ());
		}
	}

	private void CreateMatter (Vector3 position) {
		GameObject obj = MatterObjectPooler.current.GetPooledObject();
		if (obj == null) return;
		
		// set particle positon
		obj.transform.position = position;
		obj.SetActive(true);
	}

	private IEnumerator WaitAndCreateAntiMatter () {
		float waitDelay = Random.Range (0.4f, 0.8f);
		yield return new WaitForSeconds (waitDelay);
		// create anti matter
		CreateAntiMatter ();
	}

	private void CreateAntiMatter () {
		GameObject obj = AntiMatterObjectPooler.current.GetPooledObject();
		if (obj == null) return;
		obj.SetActive(true);
		// set particle position
		obj.transform.position = new Vector3 (Random.Range (50f, -50f),
			ConditionManager.fixedPointYForAntiMatter , 0f);
	}
}
