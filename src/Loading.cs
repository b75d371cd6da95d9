/*
 * Spins its transform about the forward axis at 100 degrees per second, whatever the frame rate.
 */
using UnityEngine;

public class Loading : MonoBehaviour {
    void Update()
    {
        transform.Rotate(Vector3.forward * 100 * Time.deltaTime);
    }
}
