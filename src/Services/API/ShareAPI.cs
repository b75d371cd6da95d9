using System.IO;
using UnityEngine;

namespace Services.API
{
	public class ShareAPI
	{
		/// <summary>
		/// Saves the image under the persistent data path and hands it to the share sheet.
		/// </summary>
		public static void ShareImage (string title, string message, Texture2D texture)
		{
			string path = Path.Combine (Application.persistentDataPath, "share.png");
			File.WriteAllBytes (path, texture.EncodeToPNG ());
			ShareSheet.Share (title, message, path);
		}
	}
}
