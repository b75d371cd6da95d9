/*
 * Builds the cross-promotion list from JSON loaded from resources. Each entry of the moreGames
 * array holds a bundle id at index 1 and an image name at index 2. Every entry except the running
 * app's own bundle id becomes a clone of the cell template under parent.
 */
using System;
using System.Collections.Generic;

using SimpleJSON;

using UnityEngine;

namespace Pelravel.Ui
{
	public class MoreGamesUi : MonoBehaviour
	{
		public GameObject      parent;
		public GameObject      cell;
		private List<GameObject> gamesList = new List<GameObject>();
		private static Action<bool> rp;

		private void Start()
		{
			this.ParseJSON(JSONService.GetJSONFromResources(), delegate(bool success) {});
		}

		void ParseJSON(string jsonString, Action<bool> success)
		{
			var json = JSON.Parse(jsonString);

			for (int n = 0; n < json["moreGames"].Count; n++) {

				string bundleId = json ["moreGames"] [n][1];
				string imageName = json ["moreGames"] [n][2];
				if (bundleId != GoogleAnalyticsV3.instance.bundleIdentifier) {
					// Don't show the cross promotion for own game
					string url = JSONService.GetURL (json ["moreGames"] [n]);
					CreateItem (url, imageName);
				}
				// success fires on the last iteration, so it never fires for an empty array.
				if (n == json ["moreGames"].Count - 1) {
					success (true);
					}
			}
		}

		private void CreateItem(string url, string imageName)
		{

			GameObject cell  = Instantiate(this.cell);
			cell.transform.parent        = parent.transform;
			cell.transform.localPosition = Vector3.zero;
			cell.transform.localScale    = new Vector3(1, 1, 1);
			cell.GetComponent<GamesCell>().url = url;
			// The callback runs synchronously, so the cell is active with its texture before it is
			// added to gamesList.
			GetImage(imageName, delegate(Texture2D texture) {
				cell.GetComponent<GamesCell>().image.texture = texture;
				cell.gameObject.SetActive(true);
			});
			gamesList.Add(cell);

		}
		private void GetImage(string imageName, Action<Texture2D> image)
		{
			image(JSONService.LoadImage(imageName + ".png"));
		}
	}
}
