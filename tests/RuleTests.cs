/*
 * Checks the saved-game defaults, upgrade and gold tables, number shortening, achievement tips and
 * the win screen's star count by calling static Saver and UIWin members directly; tests that read
 * tables or achievement state call the inherited Start first.
 */
using UnityEngine;
using Xunit;

// The rules of the saved game and the win screen that the jobs rest on.
public class RuleTests : GameTest
{
    [Fact]
    public void SaverDefaultsStartANewGame()
    {
        Assert.Equal(0, Saver.GetGolds());
        Assert.Equal(-1, Saver.GetLevelProgress());
        Assert.Equal(0, Saver.GetMapProgress());
        Assert.Equal(3, Saver.GetCarUnlock(0));
        Assert.Equal(0, Saver.GetCarUnlock(1));
        Assert.Equal("true", Saver.GetMusicSwitch());
        Assert.Equal("true", Saver.GetIsFirstRun());
        Assert.Equal("false", Saver.GetSignIsTime());
        Assert.Equal(Consts.initialTime.ToString(), Saver.GetUpdateTime());
    }

    [Fact]
    public void UpgradeRulesFollowTheTables()
    {
        Start();
        Assert.Equal(900, Saver.UpgradePrice(2, 300));
        // Row 4 (motor power) raises by 0.1 a level.
        Assert.Equal(120f, Saver.UpgradeFormula(100, 2, 4), 3);
        Assert.Equal(12000, Saver.GetBuyGoldsNum(1));
        Assert.Equal(1000, Saver.GetFreeGoldsNum(1));
    }

    /// <summary>
    /// The cases show truncation rather than rounding: 999999 shows 999.9K and 4560000 shows 4.5M.
    /// </summary>
    [Theory]
    [InlineData(9999, "9999")]
    [InlineData(12345, "12.3K")]
    [InlineData(999999, "999.9K")]
    [InlineData(4560000, "4.5M")]
    public void ScienceNumShortensLargeCounts(int num, string shown)
    {
        Assert.Equal(shown, Saver.scienceNum(num));
    }

    [Fact]
    public void AchieveTipsShowOnlyAReachedTierBelowThree()
    {
        Start();
        Assert.False(Saver.AchieveTips());
        // Progress 10 on achievement 0 at tier 0 shows a tip; raising its tier to 1 hides it.
        Saver.SetAchieveProgress(0, 10);
        Assert.True(Saver.AchieveTips());
        Saver.SetAchieveLvProgress(0, 1);
        Assert.False(Saver.AchieveTips());
        Saver.SetAchieveProgress(0, 1000);
        // Tier 3 hides the tip even with progress 1000.
        Saver.SetAchieveLvProgress(0, 3);
        Assert.False(Saver.AchieveTips());
    }

    [Theory]
    [InlineData(30, 3)]
    [InlineData(31, 2)]
    [InlineData(45, 2)]
    [InlineData(60, 1)]
    [InlineData(61, 0)]
    public void WinStarsFollowTheLevelsStarTimes(int time, int stars)
    {
        // Each star time is inclusive: 30 earns three stars, 31 drops to two, and 61 earns none.
        LevelInfo info = new LevelInfo { oneStarTime = 60, towStarTime = 45, shreeStarTime = 30 };
        Assert.Equal(stars, UIWin.GetStarNum(info, time));
    }
}
