/*
 * Plays the LVL1 scene through the host and checks a round end to end: what StartGame shows and
 * enables, how hits set body sprites, the score, the Ushibov and Perelomov counts, the best score
 * and coins, and how turrets, TNT, ads, shops, the piston and the parallax background respond.
 * Each test loads the scene afresh and drives it with text commands, such as a hit on a body part
 * at a speed, a wait in seconds or a method name. Settings go into PlayerPrefs before host.Load.
 */
using System.Linq;
using AppodealAds.Unity.Api;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
    /// <summary>
    /// Slowmo and Blood at 1 switch those effects off, as the menu's Off sprites show, so rounds
    /// run at full speed and spill no Blood clones unless a test stores 0.
    /// </summary>
    public LevelTests()
    {
        PlayerPrefs.SetInt("Slowmo", 1);
        PlayerPrefs.SetInt("Blood", 1);
    }

    static int Score => UIControllerGame.ScoreGamePlay;

    [Fact]
    public void RoundStartsScoresAndEndsOnTheHeadsRest()
    {
        host.Load("LVL1");
        Run("StartGame");
        // StartGame is expected to leave only the stop button up and to enable the piston's
        // collider, which is disabled before the round.
        Assert.True(Shown("BTNStop") && Get<BoxCollider2D>("Porshen").enabled);
        Assert.False(Shown("BTNStart") || Shown("BTNR") || Shown("BTNL") || Shown("BTNW") || Shown("EditorBTN"));

        Run("hit Head 8", "hit Leg1 12");
        Assert.Equal(new[] { "Ushib", "Perelom" }, new[] { Sprite("Head"), Sprite("Leg1") });
        // The language is unset (0), so the label is the Russian one; the two hits give 188, which
        // is stored at once as the level's best.
        Assert.Equal("Счет: 188", Text("ScoreText"));
        Assert.Equal(188, PlayerPrefs.GetInt("BestScoreLVL1"));
        Run("wait 1.1");
        Assert.Equal("Normal", Sprite("Head"));

        // The countdown is still hidden 5.6 s after the hits and reads 3 at 6.2 s; four seconds
        // later the end panel with the new-record text has replaced the main panel.
        Run("wait 4.5");
        Assert.False(Shown("CountDown"));
        Run("wait 0.6");
        Assert.Equal("3", Text("CountDown"));
        Run("wait 4");
        Assert.True(Shown("EndPanel") && Shown("NewRecordText") && !Shown("PanelMain"));
        Assert.Equal(new[] { "1", "1", "188", "28" }, new[] { Text("PerelomText"), Text("UshibText"), Text("FullScoreText"), Text("MoneyWin") });
        Assert.Equal(28, PlayerPrefs.GetInt("Money"));
        Assert.True(Count("Firework1(Clone)") + Count("Firework2(Clone)") + Count("Firework3(Clone)") > 0);
    }

    [Fact]
    public void ScoreTiersAgainstABodyAndTheGround()
    {
        host.Load("LVL1");
        // The hit before StartGame counts nothing, so the first scored hit of 8 leaves the score
        // at exactly 8.
        Run("hit Hend1 12", "StartGame", "hit Hend1 8");
        Assert.Equal(8, Score);
        Run("hit Hend1 3");
        Assert.Equal("Normal", Sprite("Hend1"));
        Run("hit Hend2 14", "hit Leg1 20", "hit Leg2 8 ground", "hit Leg2 12 ground", "hit Head 7 ground", "hit Head 12 ground");
        // Total of the scored hits: 8 + 14 + 8 + 12 + 10 + 22 = 74; after StopGame a further hit
        // of 8 still leaves 74.
        Assert.Equal(8 + 14 + 8 + 12 + 10 + 22, Score);
        Assert.Equal((3, 4), (UIControllerGame.Ushibov, UIControllerGame.Perelomov));
        Assert.Equal(0, Count("Blood(Clone)"));
        Run("StopGame", "hit Hend1 8");
        Assert.Equal(74, Score);
    }

    [Fact]
    public void CarBonusBloodSlowmoSoundsAndCameraFollowTheSettings()
    {
        // Car 3 adds 20 to a hit (12 + 20 = 32); Blood and Slowmo at 0 switch those effects on,
        // and BGM at 1 keeps the sounds silent.
        PlayerPrefs.SetInt("Car", 3);
        PlayerPrefs.SetInt("Blood", 0);
        PlayerPrefs.SetInt("Slowmo", 0);
        PlayerPrefs.SetInt("BGM", 1);
        PlayerPrefs.SetFloat("Camsize", 9);
        host.Load("LVL1");
        Run("StartGame", "hit UPBody 12");
        Assert.Equal(12 + 20, Score);
        Assert.Equal(1, Count("Blood(Clone)"));
        Assert.True(Time.timeScale < 1);
        Assert.False(Get<FXPL>("FXPL").Per.isPlaying);
        Assert.Equal(9, Get<Camera>("GameCamera").orthographicSize);
        Run("wait 2");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Get<Turel>("Turel").aud.isPlaying);
        PlayerPrefs.SetInt("BGM", 0);
        Run("hit UPBody 8");
        Assert.True(Get<FXPL>("FXPL").Us.isPlaying);
    }

    [Fact]
    public void CoinsHalvePlayPointsAboveOneHundredAndARecordNeedsTheBest()
    {
        PlayerPrefs.SetInt("BestScoreLVL1", 1000);
        host.Load("LVL1");
        (UIControllerGame.Perelomov, UIControllerGame.Ushibov, UIControllerGame.ScoreGamePlay) = (2, 3, 100);
        Run("wait 0.02", "StopGame");
        Assert.Equal("113", Text("MoneyWin"));
        Assert.False(Shown("NewRecordText"));
        host.Load("LVL1");
        (UIControllerGame.Perelomov, UIControllerGame.Ushibov, UIControllerGame.ScoreGamePlay) = (2, 3, 120);
        Run("wait 0.02", "StopGame");
        Assert.Equal("73", Text("MoneyWin"));
        Assert.Equal(0, PlayerPrefs.GetInt("BestScoreRedactor"));
    }

    [Fact]
    public void ScoreTextFollowsTheLanguage()
    {
        PlayerPrefs.SetInt("language", 1);
        PlayerPrefs.SetInt("BestScoreLVL1", 500);
        host.Load("LVL1");
        Assert.Equal(("Score: 0", "Best: 500"), (Text("ScoreText"), Text("BestScoreText")));
    }

    [Fact]
    public void ShopsOpenAndClose()
    {
        host.Load("LVL1");
        Run("OpenShopSkin");
        Assert.True(Shown("PanelShopSkin") && !Shown("PanelMain"));
        Run("CloseShopSkin", "OpenShopCar");
        Assert.True(Shown("PanelShopCar") && !Shown("PanelShopSkin"));
        Run("CloseShopCar");
        Assert.True(Shown("PanelMain") && !Shown("PanelShopCar"));
    }

    [Fact]
    public void EveryThirdLeaveShowsALoadedInterstitial()
    {
        host.Load("LVL1");
        Run("RestartGame", "RestartGame", "RestartGame");
        Assert.Equal(2, PlayerPrefs.GetInt("ADS"));
        // With an ad loaded, this leave reloads LVL1, uses up the interstitial and resets the
        // counter to 0; the next leave, to the menu, keeps its ad loaded.
        Run("ad", "RestartGame");
        Assert.Equal("LVL1", Application.loadedLevelName);
        Assert.False(Appodeal.isLoaded(Appodeal.INTERSTITIAL));
        Assert.Equal(0, PlayerPrefs.GetInt("ADS"));
        Run("ad", "GoMenu", "wait 1");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.True(Appodeal.isLoaded(Appodeal.INTERSTITIAL));
    }

    [Fact]
    public void TurretsFireUpToMaxShootOnceTheStickmanCrossesTheirLine()
    {
        PlayerPrefs.SetInt("BGM", 0);
        host.Load("LVL1");
        // 0.3 s after StartGame the shooting animation and gun sound are running; 2.5 s later each
        // turret has fired 3 shots and the animation has ended.
        Run("wait 1", "StartGame", "wait 0.3");
        Assert.True(Shown("ShootAnim") && Get<TurelGun>("TurelGun").aud.isPlaying);
        Run("wait 2.5");
        Assert.Equal((3, 3), (Count("Bullet(Clone)"), Count("GunBullet(Clone)")));
        Assert.True(Get<Turel>("Turel").aud.isPlaying);
        Assert.False(Shown("ShootAnim"));

        host.Load("LVL1");
        Run("move Stickman 0 10", "move TNT 5 1", "StartGame", "wait 2");
        Assert.Equal((0, 0), (Count("Bullet(Clone)"), Count("GunBullet(Clone)")));
    }

    [Fact]
    public void TntExplodesOnlyWhenHitFasterThanTwoAndNotAfterTheStop()
    {
        host.Load("LVL1");
        // A hit at exactly 2 leaves the TNT, as does a hit of 5 after StopGame; 2.5 on a fresh
        // load destroys it and leaves one Explosion clone.
        Run("hit TNT 2");
        Assert.NotNull(Host.Find("TNT"));
        Run("StopGame", "hit TNT 5");
        Assert.NotNull(Host.Find("TNT"));
        host.Load("LVL1");
        Run("hit TNT 2.5");
        Assert.Null(Host.Find("TNT"));
        Assert.Equal(1, Count("Explosion(Clone)"));
    }

    [Fact]
    public void PistonLineParallaxAndPose()
    {
        host.Load("LVL1");
        Assert.False(Get<BoxCollider2D>("Porshen").enabled);
        LineRenderer line = Get<LineRenderer>("Porshen");
        Assert.Equal((-5f, 0f, -5f, -1f), (line.GetPosition(0).x, line.GetPosition(0).y, line.GetPosition(1).x, line.GetPosition(1).y));

        // The background stays at 0 with the body at x 0.5, moves left at x 5, and comes back to 0
        // within three decimals when the body returns to 0.
        Run("move UPBody 0.5 1");
        Assert.Equal(0, Host.Find("Background").transform.position.x);
        Run("move UPBody 5 1");
        Assert.True(Host.Find("Background").transform.position.x < 0);
        Run("move UPBody 0 1");
        Assert.Equal(0, Host.Find("Background").transform.position.x, 3);

        Run("SetMinus");
        Assert.Equal(2, PoseButton._Pose);
        Run("SetPlus");
        Assert.Equal(0, PoseButton._Pose);
    }
}
