/*
 * Keeps the first instance across scene loads, destroys later copies, and re-enables
 * ButtonManager's click and play flags after each load.
 */
using UnityEngine;
public class DontDestroy : MonoBehaviour
{
	public static DontDestroy Instance;

	void Awake ()
	{
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad (this.gameObject);

		}
		else if (Instance != this) {

			Destroy (gameObject);
		}
	}

	void OnLevelWasLoaded ()
	{
		ButtonManager.isClickable = true;
		ButtonManager.isPlayable = true;
	}
}
