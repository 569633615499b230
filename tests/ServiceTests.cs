/*
 * Checks the Play Games sign-in, the leaderboard and the remove-ads purchase by the console lines
 * they print and the PlayerPrefs they leave. A second Host in one test shows that saved
 * PlayerPrefs carry into the next start.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ServiceTests : Play
{
    [Fact]
    public void PlayGames_ConnectSignsInAndTheNextStartDoesItByItself()
    {
        PlayerPrefs.SetInt("BestScore", 42);
        // Before sign-in, the stored best score of 42 is reported and fails, and the leaderboard
        // button prints nothing.
        Assert.Contains("Reported score to leaderboardFalse", Output("frames 1"));
        Assert.Equal("", Output("click leaderboard"));

        Run("click connect", "frames 1");
        Assert.True(scene.googlePlay.connectedMenu.activeSelf);
        Assert.False(scene.googlePlay.disconnectedMenu.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("FirstTimeLogin"));
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID", Output("click leaderboard"));

        // PlayerPrefs live in a file that outlasts the new Host, so FirstTimeLogin 1 makes the
        // next start sign in without a click.
        host = new Host();
        Run("frames 1");
        Assert.True(PlayGamesPlatform.Instance.localUser.authenticated);
        Assert.True(scene.googlePlay.connectedMenu.activeSelf);
        Assert.False(scene.googlePlay.FirstTimeLoginButton.activeSelf);
    }

    [Fact]
    public void PlayGames_ARefusedSignInDisconnects()
    {
        PlayerPrefs.SetInt("FirstTimeLogin", 1);
        // refusesSignIn makes sign-in fail, and a failed connect sets FirstTimeLogin back to 0.
        PlayGamesPlatform.Instance.refusesSignIn = true;
        Run("frames 1");
        Assert.True(scene.googlePlay.disconnectedMenu.activeSelf);
        Run("click connect", "frames 1");
        Assert.True(scene.googlePlay.disconnectedMenu.activeSelf);
        Assert.False(scene.googlePlay.connectedMenu.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("FirstTimeLogin"));
    }

    [Fact]
    public void RemoveAds_BuyingAnswersUnpaidUnlessTheStoreIsMadeToPay()
    {
        string output = Output("frames 1", "click buy");
        Assert.Contains("OnInitialized: PASS", output);
        Assert.Contains("PaymentDeclined", output);
        Assert.False(PlayerPrefs.HasKey("BoughtRemoveAds"));
        Assert.True(scene.purchaseManager.NoAds.activeSelf);

        // The first buy is declined and saves nothing; after PayNextPurchase the next buy sets
        // BoughtRemoveAds to 1 and hides NoAds.
        UnityPurchasing.PayNextPurchase();
        Run("click buy");
        Assert.Equal(1, PlayerPrefs.GetInt("BoughtRemoveAds"));
        Assert.False(scene.purchaseManager.NoAds.activeSelf);
    }
}
