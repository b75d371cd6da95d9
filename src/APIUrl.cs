/*
 * Holds the Resources paths for cached more-games data and images, and the remote addresses the
 * games list and images are fetched from.
 */
using UnityEngine;

public class APIUrl
{
    public const string MORE_GAMES_RESOURCE_URL = "MoreGames/CachedJSON/games";

    public const string MORE_GAMES_IMAGE_RESOURCE_URL = "MoreGames/CachedImage/";

    public const string MORE_GAMES_IMAGE_URL = "https://www.gamestudio.example/common/images/";

    public const string MORE_GAMES_URL = "https://www.gamestudio.example/common/more.php";
}
