using UnityEngine;

/// <summary>
/// Persistent singleton playing one clip per AudioType, indexed by the enum's value, while the
/// saved sound setting is on.
/// </summary>
public class AudioManager : MonoBehaviour
{
	public const string KEY_SOUND_OFF = "soundOff";
	public static AudioManager Instance;
	public AudioSource source;
	public AudioClip[] clips;

	void Awake ()
	{
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad (gameObject);
		} else if (Instance != this) {
			Destroy (gameObject);
		}
	}

	public void PlayAudio (AudioType type)
	{
		if (PlayerPrefs.GetInt (KEY_SOUND_OFF) == 0)
			source.PlayOneShot (clips [(int)type]);
	}

	public void ToggleSound (System.Action<bool> callback)
	{
		PlayerPrefs.SetInt (KEY_SOUND_OFF, PlayerPrefs.GetInt (KEY_SOUND_OFF) == 0 ? 1 : 0);
		callback (PlayerPrefs.GetInt (KEY_SOUND_OFF) == 0);
	}
}
