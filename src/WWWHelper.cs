/*
 * Holds the server root URLs and page names used for account and highscore requests.
 */
using UnityEngine;

public class WWWHelper : MonoBehaviour 
{
    public static WWWHelper instance;

    const string fileAccount = "account.php";
    const string fileHighscores = "highscores.php";

    public string urlRootProduction;
    public string urlRootDevelopment;
    public bool isDebug;

    /// <summary>
    /// Evaluated on each read, so toggling isDebug switches to the development root at once.
    /// </summary>
    private string urlRoot { get { return isDebug ? urlRootDevelopment : urlRootProduction; } }

    public delegate void PageLoaded(WWW www);
}
