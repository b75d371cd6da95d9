/*
 * Fills the more-games screen with one clickable cell per listed game. It parses the games list
 * that JSONService cached on disk and skips the entry whose build ID equals this class's BUILD_ID.
 * For each other entry it clones the cell template under parent, gives it its link and cached
 * image, and then activates it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SimpleJSON;

public class MoreGames : MonoBehaviour
{
    /// <summary>
    /// Entries whose index-1 build ID equals this value get no cell.
    /// </summary>
    public const string BUILD_ID = "com.ralvetro.shootingstar";

    public GameObject parent;
    public GameObject cell;
    List<GameObject> gamesList = new List<GameObject>();
	
    void Start()
    {
        AnalyticsService.Report("Vanish - More Games");        
        // Reads the disk copy that JSONService writes, so this screen needs a completed
        // JSONService update first.
        ParseJSON(JSONService.GetJSONFromResources(), (bool success) => {
        });
    }

    void ParseJSON(string jsonString, Action<bool> success)
    {
        var values = JSON.Parse(jsonString)["moreGames"];
        for (int i = 0; i < values.Count; i++)
        {
            string buildId = values[i][1];
            if (buildId != BUILD_ID)
            {
                string url = JSONService.GetURL(values[i]);
                string imageName = values[i][2];
                CreateItem(url, imageName);                
            }

            // success fires on the last index whether or not that entry was skipped, and an empty
            // list never fires it.
            if (i == values.Count - 1)
            {
                success(true);   
            }
        }
    }

    void CreateItem(string url, string imageName)
    {
        GameObject cell = GameObject.Instantiate(this.cell);
        cell.transform.parent = parent.transform;
        cell.transform.localPosition = Vector3.zero;
        cell.transform.localScale = new Vector3(1, 1, 1);
        cell.GetComponent<GamesCell>().url = url;

        GetImage(imageName, (Texture2D texture) => {
            cell.GetComponent<GamesCell>().image.texture = texture;
            // The cell is activated only after its texture is set.
            cell.gameObject.SetActive(true);           
        });
        
        gamesList.Add(cell);
    }

    void GetImage(string imageName, Action<Texture2D> image)
    {
        // ".png" is added because LoadImage expects the full file name that JSONService's Save
        // wrote.
        image(JSONService.LoadImage(imageName + ".png"));       
    }
}
