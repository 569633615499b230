/*
 * Drives the baby through scripted input lines and frame counts, then checks its poses, aim angle,
 * camera, weather, death, sleep and screen-transform power-up by the objects each leaves shown.
 * Each test starts from a fresh scene with empty PlayerPrefs, as Play sets up, and most run one
 * frame before changing any state. Timings follow the 60 frames a second that the titles imply, so
 * 600 frames are ten seconds.
 */
using UnityEngine;
using Xunit;

public class BabyTests : Play
{
    [Fact]
    public void Aim_TheJoystickFightsAtItsAngleAndReleaseStands()
    {
        // Dragging to (50, 50) gives equal parts, so the arms stand at atan2(50, 50) = 45 degrees,
        // and the body keeps its right-facing scale of 1.
        Run("frames 1", "down 10 0", "drag 50 50", "frames 1");
        Assert.True(baby.fightingBaby.activeSelf);
        Assert.False(baby.standingBaby.activeSelf);
        Assert.Equal(45, baby.arms.transform.rotation.eulerAngles.z, 3);
        Assert.Equal(1, baby.fightingBody.transform.localScale.x);

        // Releasing the stick drops the fight pose back to standing.
        Run("up", "frames 1");
        Assert.True(baby.standingBaby.activeSelf);
        Assert.False(baby.fightingBaby.activeSelf);
    }

    [Theory]
    [InlineData(-50, 50, -45)]
    [InlineData(-50, -50, 45)]
    [InlineData(-50, 0, 0)]
    public void Aim_TheLeftHalfFlipsTheBody(int x, int y, float arms)
    {
        // On the left the body is mirrored and the arms read the angle half a turn round: (-50,
        // 50) has atan2 135 and gives -45, (-50, -50) has -135 and gives 45, and (-50, 0) has 180
        // and gives 0.
        Run("frames 1", "down 50 50", "frames 1", $"drag {x} {y}", "frames 1");
        Assert.Equal(-1, baby.fightingBody.transform.localScale.x);
        Assert.Equal(arms, baby.arms.transform.rotation.eulerAngles.z, 3);
    }

    [Fact]
    public void Aim_TheSlideHintShowsOnTheFirstPressOnly()
    {
        // No frame runs between the two presses, so the hint is gone on the second press itself
        // and not through time passing.
        Run("frames 1", "down 50 0");
        Assert.True(scene.joystick.slideText.activeSelf);
        Run("up", "down 50 0");
        Assert.False(scene.joystick.slideText.activeSelf);
    }

    [Fact]
    public void Aim_TheGlyphButtonFightsAndTheKeysAim()
    {
        // The glyph button takes the fight pose without the stick, and the axes (1, 1) then aim at
        // 45 degrees just as the drag did.
        Run("frames 1", "click glyph", "axis 1 1", "frames 1");
        Assert.True(baby.fightingBaby.activeSelf);
        Assert.Equal(45, baby.arms.transform.rotation.eulerAngles.z, 3);
    }

    [Fact]
    public void Camera_FollowsTheBabyAndZoomsWithThePose()
    {
        // With offsetX 1 and the player moved to (2, 1), the camera ends at (2 + 1, 1) and keeps
        // its z of -10.
        scene.cameraController.offsetX = 1;
        Run("frames 1");
        scene.player.transform.position = new Vector3(2, 1, 0);
        Run("click glyph", "frames 90");
        Vector3 camera = Position(scene.camera.gameObject);
        Assert.Equal((3f, 1f, -10f), (camera.x, camera.y, camera.z));
        // After 90 frames in the fight pose the size sits just under 4.8, and after 30 frames
        // standing just over it.
        Assert.InRange(scene.camera.orthographicSize, 4.79f, 4.8f);

        Run("up", "frames 30");
        Assert.InRange(scene.camera.orthographicSize, 4.8f, 4.81f);

        // Pool 4 is the sleep power-up, as the sleep test shows, and it sets the size to exactly
        // 5.
        TakePowerUp(4);
        Assert.Equal(5, scene.camera.orthographicSize);
    }

    [Fact]
    public void Weather_FromScore100RainOrSnowFadesIn()
    {
        Run("frames 1");
        // ScoreCount is set directly to reach the weather threshold of 100 without killing any
        // monsters.
        scene.levelManager.ScoreCount = 100;
        Run("frames 30");
        // weatherChance picks the kind: 0 means rain and any other value snow, and only the picked
        // one shows.
        GameObject weather = scene.cameraController.weatherChance == 0 ? scene.cameraController.rain : scene.cameraController.snow;
        GameObject other = scene.cameraController.weatherChance == 0 ? scene.cameraController.snow : scene.cameraController.rain;
        byte alpha = scene.cameraController.Obfuscate.GetComponent<SpriteRenderer>().color.a;
        Assert.True(weather.activeSelf);
        Assert.False(other.activeSelf);
        Assert.True(scene.cameraController.Obfuscate.activeSelf);
        // 30 frames bring the alpha to about 50 and 60 frames to about 100, and the weather sprite
        // shares the overlay's alpha.
        Assert.InRange(alpha, 45, 55);
        Assert.Equal(alpha, weather.GetComponent<SpriteRenderer>().color.a);

        Run("frames 30");
        Assert.InRange(scene.cameraController.Obfuscate.GetComponent<SpriteRenderer>().color.a, 95, 105);

        // A fast fade must not carry the alpha past 255 and wrap it.
        scene.cameraController.PreweatherXsition = 1000;
        Run("frames 10");
        Assert.Equal(255, scene.cameraController.Obfuscate.GetComponent<SpriteRenderer>().color.a);
    }

    [Fact]
    public void Death_CriesAndKeepsTheBestScore()
    {
        Run("frames 1");
        // With a score of 5, a touch from the first monster kills the baby, removes the battle and
        // sleep buttons and saves BestScore as 5.
        scene.levelManager.ScoreCount = 5;
        Run("touch Mob0(Clone) Player", "frames 1");
        Assert.True(baby.cryingBaby.activeSelf);
        Assert.False(baby.battleButton.activeSelf);
        Assert.False(baby.sleepButton.activeSelf);
        Assert.Equal(5, PlayerPrefs.GetInt("BestScore"));

        // A lower score at a later death leaves BestScore at 5, so only a higher score replaces
        // it.
        scene.levelManager.ScoreCount = 3;
        Run("touch Mob0(Clone) Player");
        Assert.Equal(5, PlayerPrefs.GetInt("BestScore"));
    }

    [Fact]
    public void Sleep_SlowsTimeShowsTheCountdownAndWakesStanding()
    {
        Run("frames 1");
        // Pool 4 puts the baby to sleep; after 60 frames time runs at 0.4 and the countdown shows
        // SC2.
        TakePowerUp(4);
        Run("frames 60");
        Assert.Equal(.4f, Time.timeScale);
        Assert.True(baby.sleepingBaby.activeSelf);
        Assert.Equal(new[] { baby.SC2 }, Shown());

        // One click and one frame move the countdown from SC2 to SC4.
        Run("click sleep", "frames 1");
        Assert.Equal(new[] { baby.SC4 }, Shown());

        // Four more clicks and two frames wake the baby standing, restore timeScale 1 and hide
        // every countdown object.
        Run("click sleep", "click sleep", "click sleep", "click sleep", "frames 2");
        Assert.True(baby.standingBaby.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Empty(Shown());
    }

    GameObject[] Shown()
    {
        // Keeps the order SC1 to SC10, so an expected array must list the shown objects in that
        // order.
        return System.Array.FindAll(new[] { baby.SC1, baby.SC2, baby.SC3, baby.SC4, baby.SC5, baby.SC6, baby.SC7, baby.SC8, baby.SC9, baby.SC10 }, sc => sc.activeSelf);
    }

    [Fact]
    public void ScreenXform_HidesAllForEightSecondsThenDoublesTheScore()
    {
        Run("frames 1");
        // 37 is chosen so that the doubled score reads 74.
        scene.levelManager.ScoreCount = 37;
        // Pool 5 starts the transform at once, hiding both baby poses and the battle button and
        // clearing every monster.
        TakePowerUp(5);
        Assert.True(baby.ScreenXform.activeSelf);
        Assert.False(baby.standingBaby.activeSelf || baby.fightingBaby.activeSelf || baby.battleButton.activeSelf);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Monster"));

        // For 300 frames, or five seconds, no monster spawns and the shake stays off; 30 frames
        // later the camera has left x 0.
        Run("frames 300");
        Assert.Empty(GameObject.FindGameObjectsWithTag("Monster"));
        Assert.False(scene.cameraShake.enabled);
        Run("frames 30");
        Assert.NotEqual(0, Position(scene.camera.gameObject).x);

        // Waits out startScreenXform one frame at a time and fails past 160 frames, so 330 plus up
        // to 160 frames make about eight seconds.
        for (int frames = 0; baby.startScreenXform; frames++)
        {
            Assert.InRange(frames, 0, 160);
            Run("frames 1");
        }
        Assert.True(baby.standingBaby.activeSelf);
        Assert.False(baby.ScreenXform.activeSelf);
        Assert.False(scene.cameraShake.enabled);
        // 36 frames after the end the score reads 74 with the up arrow shown; one frame later the
        // arrow is gone and the text stays.
        Run("frames 36");
        Assert.Equal("74", baby.ScoreText.text);
        Assert.True(baby.upScoreArrow.activeSelf);
        Run("frames 1");
        Assert.Equal("74", baby.ScoreText.text);
        Assert.False(baby.upScoreArrow.activeSelf);
    }
}
