/*
 * Highlights the language button that matches the current language and switches the language when
 * a button is pressed. Each button's child named BG gets either the selected or the deselected
 * sprite.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class LanguagePage : MonoBehaviour {

	public GameObject parent;
	public Text languageTitle;
	public Sprite selectedLanguageButtonSprite;
	public Sprite deselectedLanguageButtonSprite;
	public GameObject[] buttons;

	// Use this for initialization
	void Start () {
		// Matches by name against the static currentLanguage, which is English until Localize
		// loads a saved choice.
		SelectAndDeselect (Localize.currentLanguage);

	}

	/// <summary>
	/// The button's name must equal a language file name, because it is passed straight to
	/// ChangeLanguage.
	/// </summary>
	public void ChangeLanguage (GameObject g) {
		Localize.Instance.ChangeLanguage (g.name);
		languageTitle.text = Localize.Instance.GetTextValue ("language");
		SelectAndDeselect (g);

	}

	private void SelectAndDeselect (GameObject selectedButton) {
		
			
		foreach (GameObject g in buttons) {
			if (selectedButton == g) {
				Image img = g.transform.Find ("BG").gameObject.GetComponent<Image> ();
				img.sprite = selectedLanguageButtonSprite;
			} else {
				Image img = g.transform.Find ("BG").gameObject.GetComponent<Image> ();
				img.sprite = deselectedLanguageButtonSprite;
			}
		}
	}

	private void SelectAndDeselect (string selectedButtonName) {
		
		
		foreach (GameObject g in buttons) {
			if (selectedButtonName == g.name) {
				Image img = g.transform.Find ("BG").gameObject.GetComponent<Image> ();
				img.sprite = selectedLanguageButtonSprite;
			} else {
				Image img = g.transform.Find ("BG").gameObject.GetComponent<Image> ();
				img.sprite = deselectedLanguageButtonSprite;
			}
		}
	}
}
