/*
 * Holds one more-games entry's link and picture; Open passes the stored url to
 * Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamesCell : MonoBehaviour
{
    public string url;
    public RawImage image;

    public void Open()
    {
        Application.OpenURL(url);
    }
}
