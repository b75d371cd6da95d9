/*
 * Orbits the object around its starting local position about the z axis, at degreesPerSecond times
 * rotationSpeed degrees per second.
 */
using UnityEngine;

public class WaveManager : MonoBehaviour {

	public float rotationSpeed;
	public float degreesPerSecond;

	public float x;
	public float y;
	
	private Vector3 center;
	private Vector3 offset;
	
	void Start () {
		// The offset reduces to a random distance between x and y along the x axis, which sets the
		// orbit radius.
		center = gameObject.transform.localPosition;
		// Set initial position of trail object.
		offset = gameObject.transform.localPosition + new Vector3(
			Random.Range(x, y),
			0,
			0
		) - 
			center;
	}
	
	void Update () {
		offset =
			// Create quaternion of angle and axis.
			Quaternion.AngleAxis(
				degreesPerSecond * Time.deltaTime * rotationSpeed,
				Vector3.forward
			)
			* offset
			;
		
		gameObject.transform.localPosition = center + offset;
	}
}
