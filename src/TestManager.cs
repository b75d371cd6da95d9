/*
 * Wipes every PlayerPrefs key at start when the deleteAll checkbox is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestManager : MonoBehaviour {

	public bool giveVirtualCurrency = false, deleteAll = false;

	void Start ()
	{
		if (deleteAll) PlayerPrefs.DeleteAll ();
	}
}
