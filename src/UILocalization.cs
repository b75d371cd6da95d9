/*
 * Replaces this object's Text with the localized value keyed by the object's name.
 */
using UnityEngine;

using UnityEngine.UI;

public class UILocalization : MonoBehaviour
{

		void Start ()
		{
				if (Localize.Instance != null) {
						gameObject.GetComponent<Text> ().text =Localize.Instance.GetTextValue (gameObject.name);
			
				}
		}
}
