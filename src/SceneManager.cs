/*
 * Shows ScoreManager's score and star values in two Text fields, filled on Start and refreshed
 * when UpdateScore or UpdateStar is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneManager : MonoBehaviour
{
    public static SceneManager Instance;
    public Text scoreText;
	public Text starText;

	void Awake()
    {
		// The first instance to wake is kept in Instance, and later ones do not replace it.
		if (Instance == null)
		{
			Instance = this;
		}
	}

	void Start()
    {		
		UpdateScore ();        
        UpdateStar();
	}

	public void UpdateScore()
    {
		scoreText.text = ScoreManager.score.ToString ();
	}

	public void UpdateStar()
    {
		starText.text = ScoreManager.star.ToString ();
	}
}
