/*
 * Activates Google Play Games as the Social platform, then signs in the local user if needed,
 * logging the result.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class PSActivate : MonoBehaviour
{
    /// <summary>
    /// Awake precedes Start, so Social calls already reach Play Games.
    /// </summary>
    void Awake()
    {
        PlayGamesPlatform.Activate();
         
        
    }

    private static System.Action<bool> ua;
    void Start()
    {
        Debug.Log("IsSignIn " + Social.localUser.authenticated);

        if (!Social.localUser.authenticated)
        {

            Debug.Log("in SignIN");
            Social.localUser.Authenticate((bool success) =>
            {
                Debug.Log("Authenticated " + success);
            });

        }
    }
}
