/*
 * Shared scale vectors and cached WaitForSeconds objects that coroutines can reuse instead of
 * allocating. Vect and Wait return a cached value for an exactly matching float key and build a
 * new one otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class PV {

	public static Vector3 VECTOR_P3 = new Vector3(0.3f, 0.3f, 1f);
	public static Vector3 VECTOR_1_P3 = new Vector3(1.3f, 1.3f, 1f);
	public static Vector3 VECTOR_0 = new Vector3(0, 0, 1);
	public static Vector3 VECTOR_1 = new Vector3(1, 1, 1);
	public static Vector3 VECTOR_2 = new Vector3(2, 2, 1);
	public static Vector3 VECTOR_4 = new Vector3(4, 4, 1);
	public static Vector3 VECTOR_30 = new Vector3(30, 30, 1);
	public static Vector3 VECTOR_M1000 = new Vector3(0, -1000, 0);
	public static Vector3 VECTOR_LOGO_RIGHT = new Vector3(908, 98, 0);
	public static Vector3 VECTOR_LOGO_XRIGHT = new Vector3(-56, -6, 0);

	

	public static WaitForSeconds WAIT_FOR_1 = new WaitForSeconds(1);
	public static WaitForSeconds WAIT_FOR_P1 = new WaitForSeconds(0.1f);
	public static WaitForSeconds WAIT_FOR_P2 = new WaitForSeconds(0.2f);
	public static WaitForSeconds WAIT_FOR_P3 = new WaitForSeconds(0.3f);

	/// <summary>
	/// Only 1 has a cached vector and only 0.1 and 0.2 a cached wait; other keys, or computed
	/// floats not bit-equal to these, allocate.
	/// </summary>
	static Dictionary < float, Vector3 > Vects = new Dictionary < float, Vector3 > () {{1f, VECTOR_1}};
	static Dictionary < float, WaitForSeconds > Waits = new Dictionary < float, WaitForSeconds > () {
	  { 0.1f,
	    WAIT_FOR_P1 },
	  {
	    0.2f,
	    WAIT_FOR_P2
	  }
	};

	/// <summary>
	/// Returns Vector2, so the z of 1 is dropped: Vect(1) gives (1, 1).
	/// </summary>
	public static Vector2 Vect (float value) {
	  return Vects.ContainsKey(value) ? Vects[value] : new Vector3(value, value, 1);
	}
	public static WaitForSeconds Wait (float value) {
	  return Waits.ContainsKey (value) ? Waits[value] : new WaitForSeconds(value);
	}
}
