/*
 * Checks map dots lighting up over simulated time against the player's level, config lookup by
 * type, the package name list, and that saved credits load back from the first persistence entry.
 * The tests set the static UserManager user directly, so they rely on tests not running in
 * parallel.
 */
using System.Linq;
using Engine;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void MapDotsLightAfterTheirDelayUpToThePlayersLevel()
    {
        UserManager.Instance.User.Level.LevelNum = 3;
        var dots = new[] { 2, 3, 4 }.Select(Program.BuildMapDot).ToArray();
        string[] Lit() => dots.Where(d => d.GetComponent<tk2dSprite>().spriteName == "lobby_pin_light").Select(d => d.gameObject.name).ToArray();

        // At 1.1 seconds only Dot2 is lit and by 2.6 Dot3 joins; Dot4 stays dark because its level
        // is above 3.
        Frames.Play(0.9f);
        Assert.Empty(Lit());
        Frames.Play(0.2f);
        Assert.Equal(new[] { "Dot2" }, Lit());
        Frames.Play(1.5f);
        Assert.Equal(new[] { "Dot2", "Dot3" }, Lit());
    }

    [Fact]
    public void MapDotsPastLevelFiveShareFiveSeconds()
    {
        UserManager.Instance.User.Level.LevelNum = 20;
        var dot = Program.BuildMapDot(8);
        Frames.Play(2.1f);
        Assert.Equal("lobby_pin_light", dot.GetComponent<tk2dSprite>().spriteName);
    }

    [Fact]
    public void GetConfigFindsTheRegisteredConfigOnly()
    {
        Assert.Equal("YOUR_FACEBOOK_GIFT_OBJECT_ID", PlatformConstants.GetConfig<FacebookGiftConfig>().Gifts[0].ObjectId);
        Assert.Null(PlatformConstants.GetConfig<Sale>());
    }

    [Fact]
    public void GetPackageNamesListsEveryPackageId()
    {
        var names = PlatformConstants.GetPackageNames();
        Assert.Equal(6, names.Length);
        Assert.All(names, n => Assert.StartsWith("bf_credits_", n));
    }

    [Fact]
    public void SavedCreditsComeBack()
    {
        UserManager.Instance.User.Credits = 4321;
        UserManager.Instance.Save(true);
        Assert.Equal(4321, PlatformConstants.Persistence[0].Load().Credits);
    }
}
