/*
 * The first instance becomes current. Each method moves one particle system to a position and
 * stops then plays it, so a burst restarts even if the last one is still running.
 */
using UnityEngine;

public class ParticleSystemManager : MonoBehaviour {
	
	public static ParticleSystemManager current;
	
	public ParticleSystem ps;
	public ParticleSystem psUnderLeft;
	public ParticleSystem psUnderRight;
	public ParticleSystem psStar;
	
	
	void Awake() {
		
		if (current == null) {
			
			current = this;
		}
	}
	
	public void Blast (Vector3 position) {
		
		ps.transform.position = position;
		
		ps.Stop ();
		ps.Play ();
		
	}
	
	public void BlastAtBorder(Vector3 position) {
		
		// Border bursts appear 5 units below the contact.
		position.y -= 5f;
		
		psUnderLeft.transform.position = position;
		
		psUnderLeft.Stop ();
		psUnderLeft.Play ();
		
	}

	public void BlastAtStar(Vector3 position) {

		psStar.transform.position = position;

		psStar.Stop ();
		psStar.Play ();
	}
	
}
