/*
 * Loads one language's strings from the Resources text asset Languages/<name> and serves them by
 * key; each line holds a key, a comma and the value. As a singleton that survives scene loads, it
 * restores the saved choice from PlayerPrefs. On first run it uses the system language if that
 * language is listed, and English otherwise. Keys are the field names of Messages, obtained with
 * GetMemberName, so callers refer to strings by field rather than by literal text.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Linq.Expressions;
using System.Reflection;


public class Localize : MonoBehaviour
{
		public enum Languages
		{
				English,
				Chinese,
				Portuguese,
				Indonesian,
				Korean,
				Italian,
				Dutch,
				German,
				Urdu,
				Japanese,
				Spanish,
				Swedish,
				Russian,
				Hebrew,
				Turkish,
				Vietnamese,
				Arabic,
				Romanian, 
				Polish,
				Greek,
				French
		}

		private const string LANGUAGE_KEY = "LOCALIZE_KEY";
		public static Localize Instance;
		public static string currentLanguage = Languages.English.ToString ();

		private bool isSaved;
	    private List<string> availableLanguages = new List<string> ();
		private List<string[]> keyValuePair = new List<string[]> ();
		private Dictionary<string, string> currentLanguageKeyPair = new Dictionary<string, string> ();

		void Awake ()
		{
				Init ();
		}


		private void Init ()
		{
				// Only the first instance loads a language; later copies are destroyed.
				if (Instance == null) {
						InitAvailableLanguages ();
						DontDestroyOnLoad (gameObject);
						Instance = this;
						if (!isSaved) {
								isSaved = true;
								
								currentLanguage = PlayerPrefs.GetString (LANGUAGE_KEY) == string.Empty?GetAvailableLanguage (): PlayerPrefs.GetString (LANGUAGE_KEY);
								ChangeLanguage (currentLanguage);
						}
				
				} else {
						Destroy (gameObject);
				}
				
		}

		private string GetAvailableLanguage ()
		{
		// The system language's enum name must match an entry exactly; any other name falls back
		// to English.
		return	availableLanguages.Contains(Application.systemLanguage.ToString ())?Application.systemLanguage.ToString(): Languages.English.ToString();
		}

		private void InitAvailableLanguages ()
		{
				availableLanguages.Add (Languages.English.ToString ());
				availableLanguages.Add (Languages.Chinese.ToString ());
				availableLanguages.Add (Languages.Portuguese.ToString ());
				availableLanguages.Add (Languages.Indonesian.ToString ());
				availableLanguages.Add (Languages.Korean.ToString ());
				availableLanguages.Add (Languages.Italian.ToString ());
				availableLanguages.Add (Languages.Dutch.ToString ());
				availableLanguages.Add (Languages.German.ToString ());
				availableLanguages.Add (Languages.Urdu.ToString ());
				availableLanguages.Add (Languages.Japanese.ToString ());
				availableLanguages.Add (Languages.Spanish.ToString ());
				availableLanguages.Add (Languages.Swedish.ToString ());
				availableLanguages.Add (Languages.Russian.ToString ());
				availableLanguages.Add (Languages.Hebrew.ToString ());
				availableLanguages.Add (Languages.Turkish.ToString ());
				availableLanguages.Add (Languages.Vietnamese.ToString ());
				availableLanguages.Add (Languages.Arabic.ToString ());
				availableLanguages.Add (Languages.Romanian.ToString ());
				availableLanguages.Add (Languages.Polish.ToString ());
				availableLanguages.Add (Languages.Greek.ToString ());
				availableLanguages.Add (Languages.French.ToString ());
		}

		private void SaveDefaultLanguage ()
		{
				// Each public static field of Messages becomes a name,value row, written as CSV
				// under persistentDataPath before the current language is reloaded.
				FieldInfo[] textInfo = typeof(Messages).GetFields ();
				for (int i = 0; i < typeof(Messages).GetFields ().Length; i++) {
						FieldInfo info = textInfo [i];
						string[] pair = new string[2];
						pair [0] = info.Name;
						pair [1] = info.GetValue (null).ToString ();
						keyValuePair.Add (pair);
				}
		
				string[][] output = new string[keyValuePair.Count][];
		
				for (int i = 0; i < output.Length; i++) {
						output [i] = keyValuePair [i];
						
				}
				int length = output.GetLength (0);
				string delimiter = ",";
		
				StringBuilder sb = new StringBuilder ();

				for (int index = 0; index < length; index++)
						sb.AppendLine (string.Join (delimiter, output [index]));
		
		

				string filePath = GetPath ();
		
		
		
				StreamWriter outStream = System.IO.File.CreateText (filePath);
				outStream.WriteLine (sb);
				outStream.Close ();
		
				
				ChangeLanguage (currentLanguage);

		}
	  
		/// <summary>
		/// The choice is saved before loading, and the dictionary is rebuilt from scratch on every
		/// call.
		/// </summary>
		public void ChangeLanguage (string languageKey)
		{
				currentLanguageKeyPair.Clear ();
				currentLanguage = languageKey;
		  	PlayerPrefs.SetString (LANGUAGE_KEY, currentLanguage);
				
				string[] lines = new string[GetAllText ().Split (new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Length];
				for (int i = 0; i < lines.Length; i++) {
						lines [i] = GetAllText ().Split (new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries) [i];
			
				}

				for (int i = 0; i < lines.Length; i++) {
						string values = lines [i];
						// Splitting into at most two parts keeps any commas inside the value.
						// Example: "ok,OK, go" gives key "ok" and value "OK, go". A line with no
						// comma yields one part, and the caught IndexOutOfRangeException skips
						// that line. A repeated key makes Add throw ArgumentException, which is
						// not caught here.
						string[] valuesArray = values.Split (new char[]{ ',' }, 2);
						try {
								currentLanguageKeyPair.Add (valuesArray [0], valuesArray [1]);
						} catch (IndexOutOfRangeException e) {
								Console.Write (e);
						}
				}
		  
		}

		/// <summary>
		/// Unlike GetTextValue, this throws KeyNotFoundException for a missing key.
		/// </summary>
		public string GetTextWithVariableKey (string key)
		{
				string keyName = key;
				Debug.Log (keyName);
				return currentLanguageKeyPair [keyName];
		}


		public string GetTextValue (string key)
		{

				// A missing key yields an empty string rather than an exception.
				return currentLanguageKeyPair.ContainsKey (key) ? currentLanguageKeyPair [key] : string.Empty;
		}

		public static string GetVariablesName (string variable)
		{
				return GetMemberName<string> (() => variable);
		}
	
		/// <summary>
		/// The lambda body must be a member access, or the cast throws InvalidCastException.
		/// Example: () =&gt; Messages.resume_game returns "resume_game".
		/// </summary>
		public static string GetMemberName<T> (Expression<Func<T>> memberExpression)
		{
				MemberExpression expressionBody = (MemberExpression)memberExpression.Body;
				return expressionBody.Member.Name;
		}

		private string GetAllText ()
		{
				// If no asset exists, Resources.Load returns null and reading .text throws.
				return Resources.Load <TextAsset> ("Languages/" + currentLanguage).text;
		}

		private string GetPath ()
		{

				return (Application.persistentDataPath + "/" + currentLanguage + ".csv");
		}
}
