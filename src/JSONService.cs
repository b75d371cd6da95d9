/*
 * Keeps a local copy of the more-games list and its images under Application.persistentDataPath.
 * On the first run, marked by the FirstTimeMoreGames pref being 0, it reads the list and images
 * bundled in Resources; on later runs it downloads both from APIUrl addresses. The images are
 * gathered as PNG bytes in two parallel lists. When every image has arrived, the callback from
 * Start writes them and the JSON to disk. MoreGames then reads that copy back through
 * GetJSONFromResources, GetURL and LoadImage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using SimpleJSON;

public class JSONService : MonoBehaviour
{
    public static JSONService Instance;
    /// <summary>
    /// Filled by UpdateJSON and read later by Start's callback when it writes games.json.
    /// </summary>
    string json = string.Empty;

    /// <summary>
    /// Static, so the update runs at most once per process even if the scene is loaded again.
    /// </summary>
    public static bool hasUpdated = false;
    /// <summary>
    /// Counts finished images, and when it equals the list size the update callback fires.
    /// </summary>
    int progress = 0;

    /// <summary>
    /// The byte list and the name list run in parallel: index i in both is the same image, in the
    /// order the images finished.
    /// </summary>
    List<byte[]> imageByteList = new List<byte[]>();
    List<string> imageNameList = new List<string>();

    void Awake()
    {
        // The first instance is kept across scene loads, and any later one destroys itself.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        
        else Destroy(this.gameObject);
    }

    void Start()
    {
        if (!hasUpdated)
        {
            // The callback writes the images before games.json.
            UpdateJSON((bool updated) => {
                hasUpdated = true;
                for (int i = 0; i < imageByteList.Count; i++)
                {
                    Save(imageByteList[i], imageNameList[i]);
                }
                Save("games.json", json);
            });
        }
    }

    void UpdateJSON(Action<bool> updated)
    {
        //copy image from resource folder to disk                
        if (PlayerPrefs.GetInt("FirstTimeMoreGames") == 0)
        {
            // Resources.Load returns a TextAsset here, and its ToString gives the file's text.
            json = Resources.Load("_MoreGames/games").ToString();

            // Each entry is an array: index 1 is a build ID, index 2 an image name, and index 3 a
            // link.
            var values = JSON.Parse(json)["moreGames"];
            for (int i = 0; i < values.Count; i++)
            {
                string image = values[i][2];
                StartCoroutine(DownloadImage(image, (bool done) => {
                    if (done)
                    {
                        progress++;
                        // For example, with 3 entries the callback fires on the third completed
                        // image. An empty list never fires it, so nothing is saved and the flag
                        // stays 0.
                        if (progress == values.Count)
                        {
                            updated(true);
                            // The flag is set after the callback, so DownloadImage still sees 0
                            // for every image of the first run.
                            PlayerPrefs.SetInt("FirstTimeMoreGames", 1);
                        }
                    }
                }));
            }
        }

        else
        {
            StartCoroutine(GetJSONFromRemote((string jsonData) => {
                json = jsonData;

                // An empty response skips the whole update, so the saved copy from the last run
                // stays.
                if (json != string.Empty)
                {
                    var values = JSON.Parse(json)["moreGames"];
                    for (int i = 0; i < values.Count; i++)
                    {
                        string image = values[i][2];
                        // A download that fails never calls done, so progress never reaches the
                        // count and nothing is saved on that run.
                        StartCoroutine(DownloadImage(image, (bool done) => {
                            if (done)
                            {
                                progress++;
                                if (progress == values.Count)
                                {
                                    updated(true);
                                }
                            }
                        }));
                    }
                }
            }));
        }
    }

    System.Collections.IEnumerator DownloadImage(string imageName, Action<bool> done)
    {
        // This reads the same pref as UpdateJSON, so the source of each image matches the branch
        // that requested it.
        if (PlayerPrefs.GetInt("FirstTimeMoreGames") == 0)
        {
            Texture2D texture = (Texture2D)Resources.Load("_MoreGames/_ActiveDir/" + imageName);
            byte[] bytes = texture.EncodeToPNG();
            imageByteList.Add(bytes);
            imageNameList.Add(imageName);
            done(true);

            yield return null;
        }

        else
        {
            // The address is the image base URL, then the name, then ".png".
            WWW www = new WWW(APIUrl.MORE_GAMES_IMAGE_URL + imageName + ".png");
            yield return www;
            if (www.error == null)
            {
                byte[] bytes = www.texture.EncodeToPNG();
                imageByteList.Add(bytes);
                imageNameList.Add(imageName);
                done(true);
            }
        }
    }

    /// <summary>
    /// Reads index 3 of an entry, which MoreGames uses as the link a cell opens.
    /// </summary>
    public static string GetURL(JSONNode jsonNode)
    {
        return jsonNode[3];
    }

    void Save(byte[] bytes, string fileName)
    {
        // Makes _MoreGames and its _ActiveDir subfolder, creating only the part that is missing.
        if (!Directory.Exists(GetPath() + "_MoreGames/"))
        {
            Directory.CreateDirectory(GetPath() + "_MoreGames");
            Directory.CreateDirectory(GetPath() + "_MoreGames/_ActiveDir");
        }
        
        else if (!Directory.Exists(GetPath() + "_MoreGames/_ActiveDir/"))
        {
            Directory.CreateDirectory(GetPath() + "_MoreGames/_ActiveDir");
        }
        
        string directory = GetPath() + "_MoreGames/_ActiveDir/";
        // ".png" is added here, so LoadImage callers must pass the name with that extension.
        string filePath = directory + fileName + ".png";
        // Names that resolve outside _ActiveDir, such as ones with "../", are dropped without
        // writing.
        if (!IsInsideDirectory(directory, filePath))
            return;

        File.WriteAllBytes(filePath, bytes);
    }

    private static bool IsInsideDirectory(string directory, string filePath)
    {
        // The root is normalized to end in exactly one separator. That way ".../_ActiveDir/" does
        // not match a sibling such as ".../_ActiveDirOld/x.png".
        string root = Path.GetFullPath(directory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        return Path.GetFullPath(filePath).StartsWith(root, StringComparison.Ordinal);
    }

    void Save(string fileName, string contents)
    {
        if (!Directory.Exists(GetPath() + "_MoreGames"))
            Directory.CreateDirectory(GetPath() + "_MoreGames");
        // games.json goes in _MoreGames itself, beside the image folder rather than inside it.
        File.WriteAllText(GetPath() + "_MoreGames/" + fileName, contents);
    }

    public static string GetJSONFromResources()
    {
        // Reads the file written by the string overload of Save, and File.ReadAllText throws if it
        // has not been written yet.
        return File.ReadAllText(GetPath() + "_MoreGames/games.json");
    }
    
    IEnumerator GetJSONFromRemote(Action<string> jsonData)
    {
        WWW www = new WWW(APIUrl.MORE_GAMES_URL);
        yield return www;
        // The body text is passed on even when the request failed, and UpdateJSON treats an empty
        // string as no update.
        jsonData(www.text);
    }

    public static Texture2D LoadImage(string imageName)
    {
        string directory = GetPath() + "_MoreGames/_ActiveDir/";
        // imageName must include its extension, which MoreGames supplies as ".png".
        string filePath = directory + imageName;
        if (!IsInsideDirectory(directory, filePath))
            throw new ArgumentException("Image name must refer to a file in the image folder.", "imageName");

        byte[] bytes = File.ReadAllBytes(filePath);
        // The 1x1 size is a placeholder, because LoadImage resizes the texture to the decoded
        // image.
        Texture2D texture = new Texture2D(1, 1);
        texture.LoadImage(bytes);
        return texture;
    }

    public static string GetPath()
    {
        // The trailing slash lets callers append folder and file names directly.
        return Application.persistentDataPath + "/";
    }
}
