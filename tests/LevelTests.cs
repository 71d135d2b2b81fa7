using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void FirstLaunchSavesLevelOneAndShowsItsIntro()
    {
        MainCtrl main = Play();

        Assert.Equal("01", StartPage._self.lvNum.GetComponent<TMP_Text>().text);
        Assert.Equal("早餐故事", StartPage._self.lvTitle.GetComponent<Text>().text);
        Assert.Equal(1, PlayerPrefs.GetInt("nowLv"));
        Assert.Equal(0, PlayerPrefs.GetInt("playedLv"));
        Assert.Equal("Lv51(Clone)", main.playingGame.name);
    }
}
