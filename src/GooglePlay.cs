using UnityEngine;
using UnityEngine.Events;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

/// <summary>
/// Handles Play Games sign-in, the leaderboard button and reporting the saved best score.
/// </summary>
public class GooglePlay : MonoBehaviour {


    public GameObject connectedMenu;
    public GameObject disconnectedMenu;
    public GameObject FirstTimeLoginButton;


    public int finalScore;

    //cara bikin string sesuai dengan achievementid di google play console
    private const string mainLeaderboardGPGS = "YOUR_LEADERBOARD_ID";

    // Use this for initialization
    void Start () {
        // The platform must be activated before the Social calls below go through Play Games.
        GooglePlayGames.PlayGamesPlatform.Activate();

        if (PlayerPrefs.HasKey("BestScore"))
        {
            finalScore = PlayerPrefs.GetInt("BestScore");
        }
        else
        {
            finalScore = 0;
        }
        // The best score is reported at every start, even when the value is 0 or the player is not
        // signed in.
        ReportScore(finalScore);
    

    }

    // Update is called once per frame
    void Update () {

        //buat UI nya biar kalo baru load di setting tetep FirstTimeLoginButton,
        //begitu nyalain icon di connectedMenu nyala

        //jadi harus fungsi firstTimeLogin ini jadi nilainya Save Permanent
        if (PlayerPrefs.GetInt("FirstTimeLogin") == 1)
        {

            // Sign-in is attempted automatically only after an earlier successful login stored
            // FirstTimeLogin = 1. It is retried every frame while not authenticated.
            if (!GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated)
            {
              
                GooglePlayGames.PlayGamesPlatform.Instance.Authenticate((bool success) => {



                    if (success)
                    {
                        FirstTimeLoginButton.SetActive(false);
                        connectedMenu.SetActive(true);
                        disconnectedMenu.SetActive(false);
                        OnConnectionResponse(GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated);

                    }

                    else
                    {
                        FirstTimeLoginButton.SetActive(true);
                        connectedMenu.SetActive(false);
                        disconnectedMenu.SetActive(true);

                    }

                }, true);

            }
            else
            {
                Debug.Log("We're already signed in");
                connectedMenu.SetActive(true);
                disconnectedMenu.SetActive(false);
                FirstTimeLoginButton.SetActive(false);
            }

        }
        else
        {
            FirstTimeLoginButton.SetActive(true);
            connectedMenu.SetActive(false);
            disconnectedMenu.SetActive(true);

        }
    }

    /// <summary>
    /// The FirstTimeLogin preference is written only here. A failed connect sets it to 0, which
    /// stops the automatic sign-in retries.
    /// </summary>
    private void OnConnectionResponse(bool authenticated)
    {
        if (authenticated)
        {
            connectedMenu.SetActive(true);
            disconnectedMenu.SetActive(false);

            //player pref ini hanya here
            PlayerPrefs.SetInt("FirstTimeLogin", 1);
        }
        else
        {
            connectedMenu.SetActive(false);
            disconnectedMenu.SetActive(true);

            PlayerPrefs.SetInt("FirstTimeLogin", 0);
        }


    }

    // This function gets called when the Connect button is clicked
    public void OnConnectClick()
    {
        Social.localUser.Authenticate((bool success) => {
            OnConnectionResponse(success);
        });


    }


    

    public void OnLeaderboardClick()
    {

        // The leaderboard opens only for a signed-in user; otherwise the tap does nothing.
        if (Social.localUser.authenticated)
        {
            GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(mainLeaderboardGPGS);
        }
      

    }


    //This fungsinya sebagai report score ke google play game
    //in addition klo score nya naik dia bakalan update juga di GP

    public void ReportScore(int score)
    {
        Social.ReportScore(score, mainLeaderboardGPGS, (bool success) =>
        {
            Debug.Log("Reported score to leaderboard" + success.ToString());
        });
    }

}
