/*
 * Checks the rules directly: line pay from LineItem.Check at a given GameInfo.BetNumber, level
 * gain from RiseExperience, and the web scene that LoadData picks from DEVICE_OS.
 */
using System;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests : GameState
{
    [Fact]
    public void LineCountsThreeOrMoreOfASymbolAndTheBonusWithIntegerDivision()
    {
        Scenes.Launch();
        Scenes.Touch("level 1");
        var line = Scenes.Find<LineItem>("Line2");
        // Only row 2 of a fresh zero grid is filled; the helper returns -1 when there is no
        // reward, otherwise the pay stored under the first symbol.
        int Pays(int[] top, int bet)
        {
            line.Values = new int[3, 5];
            for (var c = 0; c < 5; c++) line.Values[2, c] = top[c];
            GameInfo.BetNumber = bet;
            var reward = line.Check();
            return reward.Count == 0 ? -1 : reward[top[0]];
        }
        // The third symbol breaks the run, so nothing pays.
        Assert.Equal(-1, Pays(new[] { 4, 4, 5, 7, 8 }, 3));
        Assert.Equal(6, Pays(new[] { 4, 4, 4, 7, 8 }, 3));
        Assert.Equal(8, Pays(new[] { 4, 4, 4, 4, 8 }, 3));
        // At bet 1 the pay truncates to 0, yet the reward still exists.
        Assert.Equal(0, Pays(new[] { 4, 4, 4, 7, 8 }, 1));
        Assert.False(GameInfo.FreeSpin);
        // Three bonus symbols pay 18 at bet 3 and make the next spin free.
        Assert.Equal(18, Pays(new[] { 13, 13, 13, 4, 4 }, 3));
        Assert.True(GameInfo.FreeSpin);
    }

    [Fact]
    public void ExperienceFillsFasterAtLowLevelsAndAFullBarIsALevelUp()
    {
        (GameInfo.Level, GameInfo.Experience) = (1, 0.95f);
        GameInfo.RiseExperience();
        Assert.Equal((2f, 0f), (GameInfo.Level, GameInfo.Experience));
        GameInfo.RiseExperience();
        Assert.Equal(0.05f, GameInfo.Experience, 4);
    }

    [Theory]
    [InlineData("Android OS 4.4.2 / API-19 (KOT49H)", "InAppBrowser")]
    [InlineData("Android OS 7.0 / API-24 (NRD90M)", "WebView")]
    [InlineData(null, "WebView")]
    public void ApiLevelChoosesTheWebScene(string os, string scene)
    {
        Environment.SetEnvironmentVariable("DEVICE_OS", os);
        GameInfo.LoadData();
        // API-19 picks InAppBrowser; API-24 and an unset DEVICE_OS pick WebView.
        Assert.Equal(scene, GameInfo.Webview);
    }
}
