/*
 * Plays the game end to end by feeding text commands ("tap", "wait", "drag", "hit", "touch") to
 * Host.Do, then checks the named scene objects, the visible Text, PlayerPrefs and what was written
 * to the console. The constructor resets shared static state before each test. Small helpers read
 * results back from Engine.scene. Level() skips the tutorial gate and enters a level, so most
 * tests start from there. PlayerPrefs, Time.timeScale, Engine.scene and Console.Out are shared
 * statics, which is why tests must not run in parallel.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps its state in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game as the start command does, from cleared PlayerPrefs at normal speed,
/// and plays it with the start command's own commands.</summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test. Prefs are cleared
    /// and the time scale is restored before Boot, so the boot reads clean values even after a test
    /// that paused or set prefs.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Host.Boot();
    }

    /// <summary>
    /// Sends each line to Host.Do in the given order; with no lines it does nothing.
    /// </summary>
    static void Do(params string[] lines)
    {
        foreach (var line in lines) Host.Do(line);
    }

    static GameObject Find(string name) => Host.Find(name);

    /// <summary>The text a player sees on that object, or null when it is hidden.</summary>
    static string Say(string name)
    {
        // Find can return null; the null-conditional then yields null, so a missing object reads
        // the same as a hidden one.
        var t = Find(name)?.GetComponent<Text>();
        return t != null && t.enabled ? t.text : null;
    }

    /// <summary>
    /// The comparison with true turns a missing object into false.
    /// </summary>
    static bool Pressable(string name) => Find(name)?.GetComponent<Button>().IsInteractable() == true;
    /// <summary>
    /// Counts only spawned copies, whose names carry the "(Clone)" suffix, and only active ones.
    /// Count("coin") matches "coin(Clone)", so deactivated copies are not counted.
    /// </summary>
    static int Count(string name) => Engine.scene.Count(g => g.name == name + "(Clone)" && g.activeInHierarchy);
    /// <summary>
    /// The object must exist; a null from Find throws here.
    /// </summary>
    static float Height(string name) => Find(name).transform.position.y;

    /// <summary>
    /// Captures everything the commands write to the console. The finally block restores the
    /// previous writer even if a command throws, so later output is not lost into this buffer.
    /// </summary>
    static string Printed(params string[] lines)
    {
        var was = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Do(lines);
        }
        finally
        {
            Console.SetOut(was);
        }
        return output.ToString();
    }

    /// <summary>
    /// Setting "tutorial" before rebooting makes the play button appear. The 0.1 s wait gets past
    /// the loading screen, which the start test shows is still up at 0.02 s.
    /// </summary>
    static void Level()
    {
        PlayerPrefs.SetInt("tutorial", 1);
        Host.Boot();
        Do("tap buttonplay", "tap buttonstart", "wait 0.1");
    }

    [Fact]
    public void MainMenuShowsPlayOnceTheTutorialWasOpenedAndOpensEachScene()
    {
        // With cleared prefs there is no play button and the tutorial text shows; it appears only
        // after the tutorial has been opened once.
        Assert.Null(Find("buttonplay"));
        Assert.NotNull(Say("tutorialtext"));
        Do("tap buttontutorial", "tap back");
        Assert.Null(Say("tutorialtext"));
        // The score is set after boot yet shows as "12", so the level select reads it when it
        // opens.
        PlayerPrefs.SetFloat("score", 12);
        Do("tap buttonplay");
        Assert.NotNull(Find("classiclevel"));
        Assert.Equal("12", Say("scoretext"));
        Assert.Null(Find("buttonshop"));
        Do("tap buttonback");
        Assert.Null(Find("classiclevel"));
        foreach (var (button, scene) in new[] { ("buttonshop", "shop"), ("buttontutorial", "tutorial"), ("buttoncredits", "credits"), ("buttonleaderboard", "leaderboard") })
        {
            Do("tap " + button);
            Assert.NotNull(Find(scene));
            // Rebooting returns to the main menu, so each button is tapped from there.
            Host.Boot();
        }
        var quit = false;
        // Quitting is detected through Application.quitting, not by inspecting the scene.
        Application.quitting += () => quit = true;
        Do("tap buttonexit");
        Assert.True(quit);
    }

    [Fact]
    public void TutorialPagesStepBothWaysAndStopAtBothEnds()
    {
        // "left" on the first page stays on page1. Seven "right" taps from page1 stop at page7,
        // with only one page active.
        Do("tap buttontutorial", "tap left");
        Assert.NotNull(Find("page1"));
        for (int i = 0; i < 7; i++) Do("tap right");
        Assert.Single(Engine.scene, g => g.name.StartsWith("page") && g.activeInHierarchy);
        Assert.NotNull(Find("page7"));
        Do("tap left");
        Assert.NotNull(Find("page6"));
        Do("tap back");
        Assert.NotNull(Find("menu"));
    }

    [Fact]
    public void CreditsReturnToTheMenuAfterTenSeconds()
    {
        // The credits are still up at 9.9 s and the menu is back by 10.1 s, which brackets the
        // ten-second return.
        Do("tap buttoncredits", "wait 9.9");
        Assert.NotNull(Find("credits"));
        Do("wait 0.2");
        Assert.NotNull(Find("menu"));
    }

    [Fact]
    public void StartShowsTheLoadingScreenThenOpensTheLevel()
    {
        PlayerPrefs.SetInt("tutorial", 1);
        Host.Boot();
        // At 0.02 s the black screen, the loading text and a progress bar above zero are visible;
        // 0.1 s later the ball exists.
        Do("tap buttonplay", "tap buttonstart", "wait 0.02");
        Assert.NotNull(Find("black"));
        Assert.NotNull(Find("loadingtext"));
        Assert.True(Find("progressBar").GetComponent<Slider>().value > 0);
        Do("wait 0.1");
        Assert.NotNull(Find("ball"));
    }

    [Theory]
    [InlineData(21, "ice", 600, false, false, true)]
    [InlineData(22, "fire", 600, false, true, false)]
    [InlineData(32, "mandarin", 1200, false, false, false)]
    [InlineData(41, "secret", 750, true, false, false)]
    public void TheChosenBallSetsSpriteJumpColliderAndEffect(int number, string sprite, int jump, bool box, bool fire, bool ice)
    {
        PlayerPrefs.SetInt("ballnumber", number);
        Level();
        var ball = Find("ball");
        Assert.Equal(sprite, ball.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(box, ball.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(fire, Find("fire") != null);
        Assert.Equal(ice, Find("ice") != null);
        // The drag draws a wall, and "hit ball wall" then simulates the ball striking it.
        Do("drag 360 600 500 500", "hit ball wall");
        // Expected vertical velocity after the hit is (jump − 9.81) × Engine.Step, to three
        // decimals; for ball 21 that is 590.19 × Engine.Step.
        Assert.Equal((jump - 9.81f) * Engine.Step, ball.GetComponent<Rigidbody2D>().velocity.y, 3);
    }

    [Theory]
    [InlineData(10, 0, true)]
    [InlineData(42, 1, true)]
    [InlineData(43, 0, false)]
    [InlineData(44, 0, false)]
    public void SomeBallsSpawnCoinsSoonerOrTurnTheAsteroidPullOff(int number, int coinsAfterSevenSeconds, bool pull)
    {
        PlayerPrefs.SetInt("ballnumber", number);
        Level();
        Do("wait 7.1");
        Assert.Equal(coinsAfterSevenSeconds, Count("coin"));
        Assert.All(Engine.scene.Where(g => g.name == "asteroid(Clone)"), a => Assert.Equal(pull, a.GetComponent<PointEffector2D>().enabled));
    }

    [Fact]
    public void ADragDrawsAWallThatLiftsTheBallAndTheScoreFollowsTheCamera()
    {
        Level();
        Do("wait 1", "drag 360 600 500 500");
        var wall = Find("wall");
        // Checks the wall's angle to one decimal and its height to three decimals.
        Assert.Equal(144.46f, wall.transform.rotation.eulerAngles.z, 1);
        Assert.Equal(-0.3125f, wall.transform.position.y, 3);
        // After the hit and a second of play the camera has risen. The score text is the camera
        // height rounded up, and it is also stored as the best score because prefs started empty.
        Do("hit ball wall", "wait 1");
        var camera = Height("MainCamera");
        Assert.True(camera > 0);
        Assert.Equal(Mathf.Ceil(camera) + "", Say("scoretext"));
        Assert.Equal(Mathf.Ceil(camera), PlayerPrefs.GetFloat("score"));
    }

    [Fact]
    public void AWallDrawnUpwardGetsTheAngleOfOneDrawnDownward()
    {
        Level();
        Do("drag 360 600 500 500");
        // Drawing the same segment in reverse must give the same z angle, to three decimals.
        var downward = Find("wall").transform.rotation.eulerAngles.z;
        Do("drag 500 500 360 600");
        Assert.Equal(downward, Find("wall").transform.rotation.eulerAngles.z, 3);
    }

    [Fact]
    public void TheBestScoreIsKeptUntilItIsBeaten()
    {
        // This run scores above zero but below the stored 100, so the stored best must stay 100.
        PlayerPrefs.SetFloat("score", 100);
        Level();
        Do("drag 360 600 500 500", "hit ball wall", "wait 1");
        Assert.NotEqual("0", Say("scoretext"));
        Assert.Equal(100, PlayerPrefs.GetFloat("score"));
    }

    [Fact]
    public void HitsCrackAWallTheThirdBreaksItAndFinishRemovesOne()
    {
        // The first hit shows the cracked sprite and the second the broken one. The third
        // deactivates the wall and leaves one brokenfx. A freshly drawn wall touching Finish is
        // removed.
        Level();
        Do("drag 360 600 500 500", "hit ball wall");
        var wall = Find("wall").GetComponent<SpriteRenderer>();
        Assert.Equal("cracked", wall.sprite.name);
        Do("hit ball wall");
        Assert.Equal("broken", wall.sprite.name);
        Do("hit ball wall");
        Assert.Equal(0, Count("wall"));
        Assert.Equal(1, Count("brokenfx"));
        Do("drag 360 600 500 500", "touch wall Finish");
        Assert.Equal(0, Count("wall"));
    }

    [Fact]
    public void AtMostThreeWallsStandAndAWallOnAWallRemovesTheNewest()
    {
        Level();
        // The first wall is drawn at a different spot so it can be told apart. Three more drags
        // exceed the limit of three and deactivate it; the short wait lets that settle before
        // counting.
        Do("drag 100 600 200 500");
        var oldest = Find("wall");
        for (int i = 0; i < 3; i++) Do("drag 360 600 500 500");
        Do("wait 0.1");
        Assert.Equal(3, Count("wall"));
        Assert.False(oldest.activeInHierarchy);
        // The test treats Find's result here as the newest of the three walls.
        var newest = Find("wall");
        Do("hit wall wall");
        Assert.Equal(2, Count("wall"));
        Assert.False(newest.activeInHierarchy);
    }

    [Fact]
    public void TheBallPicksUpACoin()
    {
        Level();
        // The first coin is present by 13.1 s. Touching it adds one to the "coin" pref and the
        // coin text and removes it from the scene.
        Do("wait 13.1");
        Assert.Equal(1, Count("coin"));
        Do("touch ball coin");
        Assert.Equal(1, PlayerPrefs.GetInt("coin"));
        Assert.Equal("1", Say("cointext"));
        Assert.Equal(0, Count("coin"));
    }

    [Fact]
    public void AStuckBallGoesBackToCamposHeldThenFree()
    {
        Level();
        // Starting at 5.8 s, the loop polls in 0.02 s steps, up to 30 times, and stops at the
        // first step where the ball is frozen. The ball must then sit at height 3 and be free
        // again one step later.
        Do("wait 5.8");
        var body = Find("ball").GetComponent<Rigidbody2D>();
        for (int i = 0; i < 30 && body.constraints == RigidbodyConstraints2D.None; i++) Do("wait 0.02");
        Assert.Equal(3, Height("ball"), 2);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, body.constraints);
        Do("wait 0.02");
        Assert.Equal(RigidbodyConstraints2D.None, body.constraints);
    }

    [Fact]
    public void ThingsSpawnOnTheirClocksAtUppointAndFinishRemovesThem()
    {
        Level();
        Do("wait 5.1");
        // The order is asteroid, cloud, coin, wind: 2, 3, 0, 1 at 5.1 s, each spawned at uppoint's
        // height. At 13.1 s the counts are 3, 7, 1, 1. One Finish touch per kind removes one of
        // each, giving 2, 6, 0, 0.
        Assert.Equal(new[] { 2, 3, 0, 1 }, new[] { "asteroid", "cloud", "coin", "wind" }.Select(Count));
        Assert.All(Engine.scene.Where(g => g.name.EndsWith("(Clone)")), g => Assert.Equal(Height("uppoint"), g.transform.position.y, 3));
        Do("wait 8");
        Assert.Equal(new[] { 3, 7, 1, 1 }, new[] { "asteroid", "cloud", "coin", "wind" }.Select(Count));
        Assert.All(Engine.scene.Where(g => g.name == "cloud(Clone)"), g => Assert.Matches("^cloud[123]$", g.GetComponent<SpriteRenderer>().sprite.name));
        Do("touch coin Finish", "touch cloud Finish", "touch asteroid Finish", "touch wind Finish");
        Assert.Equal(new[] { 2, 6, 0, 0 }, new[] { "asteroid", "cloud", "coin", "wind" }.Select(Count));
    }

    [Fact]
    public void AboveTwoHundredTheSkyFadesIntoSpaceAndCloudsStop()
    {
        Level();
        // Keeps drawing walls and bouncing until the camera reaches 225, giving up after 60
        // rounds.
        for (int i = 0; i < 60 && Height("MainCamera") < 225; i++) Do("drag 360 600 500 500", "hit ball wall", "wait 1.2");
        var sky = Find("sky").GetComponent<SpriteRenderer>();
        var clouds = Count("cloud");
        Do("wait 3");
        // Three seconds in, the sky is partly faded and no new clouds have spawned. After 20 more
        // seconds the sky is gone and two space layers show. spc1 drifts down and returns to
        // uppoint's height on touching downpoint.
        Assert.InRange(sky.color.a, 0.05f, 0.95f);
        Assert.Equal(clouds, Count("cloud"));
        Do("wait 20");
        Assert.Null(Find("sky"));
        Assert.NotNull(Find("spc2"));
        var space = Find("spc1");
        Assert.InRange(space.GetComponent<SpriteRenderer>().color.a, 0.05f, 0.95f);
        var before = Height("spc1");
        Do("wait 1");
        Assert.True(Height("spc1") < before);
        Do("touch spc1 downpoint");
        Assert.Equal(Height("uppoint"), Height("spc1"), 0.1f);
    }

    [Fact]
    public void FinishCostsALifeAndTheLastOneEndsTheGame()
    {
        PlayerPrefs.SetInt("ballnumber", 44);
        Level();
        // After a Finish touch the ball is placed at height 3, and a countdown from "3" runs with
        // the pause button hidden. One second later the count reads "2" and the ball is frozen. By
        // about four seconds the count is hidden and the ball is free. With fresh prefs the second
        // Finish shows GAME OVER and records one death.
        Do("touch ball Finish");
        Assert.Equal(3, Height("ball"), 2);
        Assert.Equal("3", Say("lifesec"));
        Assert.Null(Find("pause"));
        Do("wait 1");
        Assert.Equal("2", Say("lifesec"));
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, Find("ball").GetComponent<Rigidbody2D>().constraints);
        Do("wait 3.1");
        Assert.Null(Say("lifesec"));
        Assert.Equal(RigidbodyConstraints2D.None, Find("ball").GetComponent<Rigidbody2D>().constraints);
        Do("touch ball Finish");
        Assert.Equal("GAME OVER", Say("pausetxt"));
        Assert.NotNull(Find("restart"));
        Assert.NotNull(Find("menu"));
        Assert.Equal(1, PlayerPrefs.GetInt("deadcount"));
    }

    [Theory]
    [InlineData(5, false, 6)]
    [InlineData(6, true, 1)]
    public void AnInterstitialShowsAtTheDeathAfterSixAndClearsTheCount(int deaths, bool ad, int after)
    {
        // With 5 earlier deaths no ad is printed and the count becomes 6. With 6 earlier deaths an
        // interstitial is printed and the count restarts at 1.
        PlayerPrefs.SetInt("deadcount", deaths);
        Level();
        Assert.Equal(ad, Printed("touch ball Finish").Contains("interstitial"));
        Assert.Equal(after, PlayerPrefs.GetInt("deadcount"));
    }

    [Fact]
    public void PauseStopsTimeAndReplayRestartAndMenuGoOn()
    {
        PlayerPrefs.SetFloat("score", 9);
        Level();
        // Pausing shows PAUSED and the stored best. The ball does not move over a second because
        // time is stopped.
        Do("tap pause");
        Assert.Equal("PAUSED", Say("pausetxt"));
        Assert.Equal("High Score= 9", Say("highscore"));
        var height = Height("ball");
        Do("wait 1");
        Assert.Equal(height, Height("ball"));
        // Replay hides the pause text and restarts the countdown at 3; after it ends the ball
        // falls again.
        Do("tap replay");
        Assert.Null(Say("pausetxt"));
        Assert.Equal("3", Say("lifesec"));
        Do("wait 4.1");
        Assert.True(Height("ball") < height);
        var ball = Find("ball");
        // Restart must set the time scale back to 1 and build a new ball object.
        Do("tap pause", "tap restart", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.NotSame(ball, Find("ball"));
        Do("touch ball Finish", "tap menu");
        Assert.NotNull(Find("buttonshop"));
    }

    [Fact]
    public void TheShopSellsABallThatCanThenBeUsed()
    {
        // Twenty coins buy jump1 exactly, leaving 0, and its BUY button disappears. USEjump1
        // stores ballnumber 31. The freecoin panel opens from the shop, and two backs lead to the
        // menu.
        PlayerPrefs.SetInt("coin", 20);
        Do("tap buttonshop", "tap BUYjump1");
        Assert.Equal(0, PlayerPrefs.GetInt("coin"));
        Assert.Equal("0", Say("cointext"));
        Assert.Null(Find("BUYjump1"));
        Do("tap USEjump1");
        Assert.Equal(31, PlayerPrefs.GetInt("ballnumber"));
        Do("tap freecoin");
        Assert.NotNull(Find("freecoin"));
        Do("tap back", "tap back");
        Assert.NotNull(Find("menu"));
    }

    [Fact]
    public void BuyButtonsOpenAtTheirPriceAndDearerOnesCloseAfterAPurchase()
    {
        // For each item, price − 1 coins leaves the purchase undone, while exactly the price makes
        // BUY pressable. The reboot rebuilds the shop with the new coin count.
        foreach (var (item, price) in new[] { ("colorblue", 5), ("colorNice", 13), ("jump1", 20), ("jump2", 45), ("gold", 50), ("space", 60), ("mx", 100) })
        {
            PlayerPrefs.SetInt("coin", price - 1);
            Host.Boot();
            Do("tap buttonshop", "tap BUY" + item);
            Assert.Equal(price - 1, PlayerPrefs.GetInt("coin"));
            PlayerPrefs.SetInt("coin", price);
            Host.Boot();
            Do("tap buttonshop");
            Assert.True(Pressable("BUY" + item));
        }
        // The loop ends holding 100 coins. Buying colorblue for 5 leaves 95, which closes mx at
        // 100 but keeps space at 60 open.
        Do("tap BUYcolorblue");
        Assert.False(Pressable("BUYmx"));
        Assert.True(Pressable("BUYspace"));
    }

    [Fact]
    public void FreeCoinGivesACoinShowsAnAdAndHoldsTheButton()
    {
        // Taking the reward prints an interstitial and gives one coin. The time text shows the
        // stored "lastTime". A second later the reward button is held.
        Do("tap buttonshop", "tap freecoin", "wait 0.1");
        Assert.Contains("interstitial", Printed("tap reward"));
        Assert.Equal(1, PlayerPrefs.GetInt("coin"));
        Assert.Equal("1", Say("cointext"));
        Assert.Equal(PlayerPrefs.GetString("lastTime"), Say("timetext"));
        Do("wait 1");
        Assert.False(Pressable("reward"));
        Do("tap back");
        Assert.NotNull(Find("shop"));
    }

    [Theory]
    [InlineData(1, false)]
    [InlineData(4, true)]
    public void TheRewardComesBackThreeHoursAfterTheLast(int hoursAgo, bool back)
    {
        // The last reward time is stored as DateTime ticks in text. One hour ago keeps the button
        // held with the wait text shown; four hours ago frees it and hides the text.
        PlayerPrefs.SetString("lastRewardTime", DateTime.Now.AddHours(-hoursAgo).Ticks.ToString());
        Do("tap buttonshop", "tap freecoin", "wait 0.1");
        Assert.Equal(back, Pressable("reward"));
        Assert.Equal(back, Say("waitTxt") == null);
    }

    [Fact]
    public void TheLeaderboardShowsTheBestScoreSentAtLogin()
    {
        PlayerPrefs.SetFloat("score", 57);
        // After login, showing the leaderboard prints the stored best, 57, and no fail text
        // appears.
        Assert.Contains("leaderboard classic: local player 57", Printed("tap buttonleaderboard", "tap login", "tap show"));
        Assert.Null(Find("failtext"));
        Do("tap back");
        Assert.NotNull(Find("buttonshop"));
    }

    [Fact]
    public void WithoutLoginTheLeaderboardShowsTheFailTextAndSendsNothing()
    {
        PlayerPrefs.SetFloat("score", 57);
        // Without login, showing the leaderboard brings up the fail text and prints no score
        // update. The text is gone by 2.1 s.
        var printed = Printed("tap buttonleaderboard", "tap show");
        Assert.NotNull(Find("failtext"));
        Assert.DoesNotContain("Update Score", printed);
        Do("wait 2.1");
        Assert.Null(Find("failtext"));
    }
}
