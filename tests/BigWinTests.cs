/*
 * Drives a BigWin built by Program through simulated time and checks which win sprites are active,
 * which music and shake events it raises, and the _Amount float on the winning text's material.
 * Each test fires a six-second animation through Fire, advances time with Frames.Play in steps
 * whose running total sets each checkpoint, and reads the visible sprites through Shown.
 */
using System.Collections.Generic;
using System.Linq;
using Engine;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BigWinTests
{
    private readonly BigWin bigWin = Program.BuildBigWin();
    private readonly List<string> events = new List<string>();

    private void Fire(BigWinType type)
    {
        bigWin.OnShakeScreen += () => events.Add("shake");
        bigWin.OnMusicPlayed += length => events.Add("music " + length);
        bigWin.FireBigWin(6f, type, bigWin.RaiseShake);
    }

    /// <summary>
    /// Lists active sprites in the fixed Big, Mega, Epic, FiveOfAKind order, not the order they
    /// appeared, so expected arrays follow that order.
    /// </summary>
    private string[] Shown() =>
        new[] { bigWin.Big, bigWin.Mega, bigWin.Epic, bigWin.FiveOfAKind }.Where(s => s.gameObject.activeSelf).Select(s => s.gameObject.name).ToArray();

    [Fact]
    public void MegaWinDropsBigThenMegaAndClearsAtTheEnd()
    {
        Fire(BigWinType.MegaWin);
        Frames.Play(0.4f);
        Assert.Equal(new[] { "Big" }, Shown());
        Assert.Equal(new[] { "music 5", "shake" }, events);
        // Early in the animation _Amount is expected above zero, and it must be back at 0 once
        // everything clears.
        Assert.InRange(bigWin.WinningText.GetComponent<Renderer>().material.GetFloat("_Amount"), 0.01f, 0.5f);

        // At 2.4 seconds in total only Big shows; Mega joins by 2.9 with a second shake, and by
        // 6.2, past the six seconds given to FireBigWin, all sprites are hidden.
        Frames.Play(2.0f);
        Assert.Equal(new[] { "Big" }, Shown());
        Frames.Play(0.5f);
        Assert.Equal(new[] { "Big", "Mega" }, Shown());
        Assert.Equal(3, events.Count);

        Frames.Play(3.3f);
        Assert.Empty(Shown());
        Assert.Equal(0f, bigWin.WinningText.GetComponent<Renderer>().material.GetFloat("_Amount"));
    }

    [Fact]
    public void EpicWinDropsEpicAfterMega()
    {
        Fire(BigWinType.EpicWin);
        Frames.Play(2.9f);
        Assert.Equal(new[] { "Mega" }, Shown());
        Frames.Play(0.4f);
        Assert.Equal(new[] { "Mega", "Epic" }, Shown());
        Assert.Equal(4, events.Count);
    }

    [Fact]
    public void FiveOfAKindDropsItsOwnSpriteWithoutMusic()
    {
        Fire(BigWinType.FiveOfAKind);
        Frames.Play(3f);
        Assert.Equal(new[] { "FiveOfAKind" }, Shown());
        Assert.Equal(new[] { "shake" }, events);
        Frames.Play(3.3f);
        Assert.Empty(Shown());
    }

    [Fact]
    public void CancelStopsTheAnimation()
    {
        Fire(BigWinType.MegaWin);
        Frames.Play(1f);
        bigWin.CancelBigWin();
        Frames.Play(5.5f);
        Assert.Empty(Shown());
        Assert.Equal(new[] { "music 5", "shake" }, events);
    }
}
