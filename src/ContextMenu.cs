/*
 * Keeps the first instance as a static reference and passes the revive request on to
 * BonusCurrency's incentive icons.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContextMenu : MonoBehaviour {

	public static ContextMenu Instance;
	public Image UISound;

	void Awake ()
	{
		if (Instance == null)
			Instance = this;

	}	

	public void ShowReviveOption()
	{
		BonusCurrency.Instance.ShowIncentiveIcons ();
    }
}
