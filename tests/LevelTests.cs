/*
 * Plays the first level on the built main scene and drives it only by waiting and by pointer
 * input: Play shows the intro, Begin taps once the title has faded in, and Drop presses, drags and
 * releases. Results are read from PlayerPrefs, MainCtrl's static fields, the start page's texts
 * and the log. Level 1 is expected to spawn the Lv51 prefab and level 2 Lv4, so clearing a level
 * is checked both by the saved numbers and by the clone's name.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The level's run: intro, tap, aim and drop, losing, winning, counts.</summary>
public class LevelTests : GameTest
{
    static string Number => StartPage._self.lvNum.GetComponent<TMP_Text>().text;
    static string Title => StartPage._self.lvTitle.GetComponent<Text>().text;
    /// <summary>
    /// The chopsticks hold the food by a CharacterJoint on its base, so that joint being there is
    /// what these tests count as held.
    /// </summary>
    static bool Held => MainCtrl.nowFood._base.GetComponent<CharacterJoint>() != null;

    [Fact]
    public void FirstLaunchSavesLevelOneAndShowsItsIntro()
    {
        Play();

        Assert.Equal("01", Number);
        Assert.Equal("早餐故事", Title);
        Assert.Equal(1, PlayerPrefs.GetInt("nowLv"));
        Assert.Equal(0, PlayerPrefs.GetInt("playedLv"));
        Assert.Equal("Lv51(Clone)", main.playingGame.name);
    }

    [Fact]
    public void TapAfterTheTitleFadesInStartsPlayWithFoodHeldUp()
    {
        Play();
        Host.Wait(1f);
        // A tap at 1 s, before the title has faded in, gives no food; the one at 2.3 s does, but
        // play starts only 1.1 s later.
        StartPage._self.OnScreenClick();
        Assert.Null(MainCtrl.nowFood);

        Host.Wait(1.3f);
        StartPage._self.OnScreenClick();
        Assert.NotNull(MainCtrl.nowFood);
        Assert.False(MainCtrl.ifGaming);

        Host.Wait(1.1f);
        Assert.True(MainCtrl.ifGaming);
        Assert.False(StartPage._self.gameObject.activeSelf);
        Assert.True(Held);
        Assert.Equal(5.5f, MainCtrl.nowFood.baseRigi.position.y, 2);
    }

    [Fact]
    public void DraggingMovesTheHeldFoodAndReleasingDropsIt()
    {
        Begin();
        float x = MainCtrl.nowFood.baseRigi.position.x;
        Input.mousePosition = new Vector3(540, 900, 0);
        Press(true);
        Input.mousePosition.x += 108;
        Host.Wait(0.1f);
        // 108 pixels of drag are expected to move the food 0.9 units, 120 pixels a unit.
        Assert.Equal(x + 0.9f, MainCtrl.nowFood.baseRigi.position.x, 2);

        Press(false);
        Host.Wait(0.5f);
        Assert.False(Held);
        Assert.True(MainCtrl.nowFood.baseRigi.velocity.y < -3f);
        Assert.Equal(70f, main.chopstickBack.transform.localEulerAngles.z, 2);
    }

    [Fact]
    public void ReleaseBeforeTheChopsticksRiseIsIgnored()
    {
        Begin();
        SingleFood first = MainCtrl.nowFood;
        Drop(1080);
        // Dragging 1080 pixels sideways sends the food off screen; this waits up to 600 frames for
        // its replacement.
        for (int frame = 0; frame < 600 && MainCtrl.nowFood == first; frame++) Host.Frame();

        // A release right after the new food appears is ignored; one 0.5 s later drops it.
        Press(true);
        Press(false);
        Assert.True(Held);
        Host.Wait(0.5f);
        Press(true);
        Press(false);
        Assert.False(Held);
    }

    [Fact]
    public void FoodLostWithinHalfASecondComesBackWhenTheDropEnds()
    {
        Begin();
        Trigger<WindField>(Vector3.zero, new Vector3(30, 30, 2)).wind = new Vector3(3000, 0, 0);
        Drop(0);
        Host.Wait(0.2f);
        // A 3000-unit wind blows the food away within 0.2 s, inside the first half second, so no
        // food is given until the drop ends, by 0.6 s.
        Assert.Null(MainCtrl.nowFood);
        Host.Wait(0.4f);
        Assert.NotNull(MainCtrl.nowFood);
    }

    [Fact]
    public void FoodOffTheScreenVanishesAndANewOneIsGiven()
    {
        Begin();
        SingleFood first = MainCtrl.nowFood;
        Drop(1080);
        Host.Wait(2.5f);

        Assert.Equal(1, Count("[animation] disapearVFX: boom"));
        Assert.Equal(1, Count("[sound] disapearVFX"));
        Assert.False(first);
        Assert.True(MainCtrl.nowFood && Held);
    }

    [Fact]
    public void FoodAtRestClearsTheLevelAndShowsTheNext()
    {
        Begin();
        Drop(0);
        Host.Wait(3f);

        Assert.Equal(2, PlayerPrefs.GetInt("nowLv"));
        Assert.Equal(1, PlayerPrefs.GetInt("playedLv"));
        Assert.True(StartPage._self.gameObject.activeSelf);
        Assert.Equal(0.95f, StartPage._self.bg.color.a, 3);
        Assert.Equal("02", Number);
        Assert.Equal("xx呐喊", Title);
        Assert.Equal("Lv4(Clone)", main.playingGame.name);
    }

    [Fact]
    public void WhereRestingCannotWinTheFoodIsReplaced()
    {
        Begin();
        MainCtrl.ifStayCanWin = false;
        SingleFood first = MainCtrl.nowFood;
        Drop(0);
        Host.Wait(3f);

        Assert.Equal(1, PlayerPrefs.GetInt("nowLv"));
        Assert.False(first);
        Assert.True(MainCtrl.nowFood && Held);
    }

    /// <summary>Plays the first level with a 1 s win zone over its plate and drops the food into it.</summary>
    void DropIntoWinZone()
    {
        // Built first so that Play reuses this main and the win zone is put into the Lv51 prefab
        // before the first frame.
        main = MainScene.Build();
        Trigger<WinZone>(new Vector3(0, -2, 0), new Vector3(6, 4, 2), true).stayTimeToWin = 1f;
        Begin();
        Drop(0);
    }

    [Fact]
    public void FoodStayingInTheWinZoneClearsTheLevel()
    {
        DropIntoWinZone();
        Host.Wait(2.5f);

        Assert.Equal(1, Count("区域内过关"));
        Assert.Equal(2, PlayerPrefs.GetInt("nowLv"));
    }

    [Fact]
    public void AReplacedFoodRestartsTheWinZoneTimer()
    {
        DropIntoWinZone();
        // Replacing the food at 1.6 s restarts the 1 s count: no win 0.8 s later, a win 1.2 s
        // later.
        Host.Wait(1.6f);
        main.CreateFood();
        Host.Wait(0.8f);
        Assert.Equal(1, PlayerPrefs.GetInt("nowLv"));
        Host.Wait(0.4f);
        Assert.Equal(2, PlayerPrefs.GetInt("nowLv"));
    }

    [Fact]
    public void TheHintButtonShowsOnThe13thFoodAndTheAdOnThe21st()
    {
        Begin();
        GameObject hint = LvChoose._self.hintADBtn;
        // Begin gave food 1, so these make foods 2 to 12 and the next call the 13th.
        for (int food = 2; food <= 12; food++) main.CreateFood();
        Assert.False(hint.activeSelf);
        main.CreateFood();
        Assert.True(hint.activeSelf);
        for (int food = 14; food <= 20; food++) main.CreateFood();
        Assert.Equal(0, Count("[ad]"));
        main.CreateFood();
        Assert.Equal(1, Count("[ad] interstitial asked for"));
    }

    [Fact]
    public void ANewLevelResetsTheHintCountAndMovesTheAdCountBack()
    {
        Play();
        MainCtrl.failHintCount = 7;
        MainCtrl.failADCount = 16;
        main.CreateLevel(1);
        Assert.Equal(0, MainCtrl.failHintCount);
        // 16 is expected to drop by 5 to 11, while 15 stays as it is.
        Assert.Equal(11, MainCtrl.failADCount);

        MainCtrl.failADCount = 15;
        main.CreateLevel(1);
        Assert.Equal(15, MainCtrl.failADCount);
    }
}
