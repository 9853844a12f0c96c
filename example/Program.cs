// The host's part, which Unity would play: builds the objects that a scene holds, with their
// references set as the Inspector would, plays frames through the engine stand-in and prints
// what the player would see. One scene a job, chosen by the first argument.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Engine;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        // With no arguments FirstOrDefault gives null, which falls to the usage line and exit code
        // 1; each case reads its further arguments by index without checks, so they must be
        // present and parse.
        switch (args.FirstOrDefault())
        {
            case "bigwin":
                // The type must be spelled exactly as a BigWinType member, and the seconds parse
                // with the invariant culture, so "2.5" means two and a half seconds on any locale.
                BigWinScene(Enum.Parse<BigWinType>(args[1]), float.Parse(args[2], CultureInfo.InvariantCulture));
                return 0;
            case "inbox":
                InboxScene(args[1].Split(','), args[2].Split(','));
                return 0;
            case "friend":
                FriendScene(args[1], args[2]);
                return 0;
            case "mapdot":
                // For "mapdot 5 3 7" the player is at level 5 and two dots are built, for levels 3
                // and 7.
                MapDotScene(int.Parse(args[1]), args.Skip(2).Select(int.Parse).ToArray());
                return 0;
            case "config":
                ConfigScene();
                return 0;
        }
        Console.Error.WriteLine("usage: bigwin <BigWin|MegaWin|EpicWin|FiveOfAKind> <seconds> | inbox <friends> <senders> | friend <name> <picture url> | mapdot <player level> <dot level>... | config");
        return 1;
    }

    /// <summary>
    /// Stamps each line with the engine clock: Time.time is frameCount/60, so after 90 frames a
    /// line starts with "  1.50s".
    /// </summary>
    private static void Say(string text) => Console.WriteLine($"{Time.time,6:0.00}s  {text}");

    private static GameObject Child(string name, Transform parent)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.parent = parent;
        return gameObject;
    }

    /// <summary>
    /// AddComponent runs Awake before this returns, so Awake sees none of the references the Build
    /// methods set afterwards; they are in place by Start, on the first played frame.
    /// </summary>
    private static T Make<T>(string name, Transform parent = null) where T : Component, new() => Child(name, parent).AddComponent<T>();

    public static BigWin BuildBigWin()
    {
        var bigWin = Make<BigWin>("BigWin");
        bigWin.Big = Make<tk2dSprite>("Big", bigWin.transform);
        bigWin.Mega = Make<tk2dSprite>("Mega", bigWin.transform);
        bigWin.Epic = Make<tk2dSprite>("Epic", bigWin.transform);
        bigWin.FiveOfAKind = Make<tk2dSprite>("FiveOfAKind", bigWin.transform);
        bigWin.WinningText = Make<tk2dTextMesh>("WinningText", bigWin.transform);
        foreach (var sprite in new[] { bigWin.Big, bigWin.Mega, bigWin.Epic, bigWin.FiveOfAKind })
        {
            sprite.gameObject.SetActive(false);
        }
        return bigWin;
    }

    private static void BigWinScene(BigWinType type, float seconds)
    {
        var bigWin = BuildBigWin();
        bigWin.OnShakeScreen += () => Say("shake");
        bigWin.OnMusicPlayed += length => Say($"music plays for {length:0.00}s");
        var sprites = new[] { bigWin.Big, bigWin.Mega, bigWin.Epic, bigWin.FiveOfAKind };
        var shown = new bool[sprites.Length];
        // Compares each sprite's active flag with the last one seen and prints only changes, so
        // each show or hide appears once, stamped with its frame.
        Action watch = () =>
        {
            for (int i = 0; i < sprites.Length; i++)
            {
                if (sprites[i].gameObject.activeSelf != shown[i])
                {
                    shown[i] = !shown[i];
                    Say(sprites[i].gameObject.name + (shown[i] ? " shown" : " hidden"));
                }
            }
        };
        Say($"fire {type} for {seconds:0.00}s");
        bigWin.FireBigWin(seconds, type, () =>
        {
            Say("hit");
            bigWin.RaiseShake();
        });
        // One check before any frame reports what FireBigWin switched at once, at the current
        // time.
        watch();
        // Runs half a second past the win's length so what happens at its end is caught; 3 seconds
        // gives 210 frames.
        Frames.Play(seconds + 0.5f, watch);
        Say("end");
    }

    public static List<FBUser> Friends(IEnumerable<string> names, string imageUrl) =>
        names.Select(n => new FBUser { Id = n, Name = n, FirstName = n, ImageUrl = imageUrl }).ToList();

    /// <summary>
    /// Ids follow the senders' order from 1: senders "a,b" give request1 from a and request2 from
    /// b.
    /// </summary>
    public static List<FBRequest> Requests(IEnumerable<string> senders) =>
        senders.Select((s, i) => new FBRequest { Id = "request" + (i + 1), From = new FBUser { Id = s, Name = s, FirstName = s } }).ToList();

    public static string PlaceholderUrl => new Uri(Path.Combine(AppContext.BaseDirectory, "placeholder.png")).AbsoluteUri;

    public static FBGiftInbox BuildInbox()
    {
        var inbox = Make<FBGiftInbox>("Inbox");
        inbox.CloseButton = Make<tk2dUIItem>("Close", inbox.transform);
        inbox.AcceptAllButton = Make<tk2dUIItem>("AcceptAll", inbox.transform);
        inbox.SendGiftsButton = Make<tk2dUIItem>("SendGifts", inbox.transform);
        inbox.ScrollArea = Make<tk2dUIScrollableArea>("ScrollArea", inbox.transform);
        inbox.ScrollArea.contentContainer = Child("Content", inbox.ScrollArea.transform);
        inbox.NoRequestsDisplay = Child("NoRequests", inbox.transform);

        // The cell is a root object, not under the inbox, and is only handed over as
        // GiftCellPrefab.
        var cell = Make<FBGiftCell>("GiftCell");
        cell.Image = Make<tk2dSprite>("Image", cell.transform);
        cell.Name = Make<tk2dTextMesh>("Name", cell.transform);
        cell.AcceptButton = Make<tk2dUIItem>("Accept", cell.transform);
        cell.DeleteButton = Make<tk2dUIItem>("Delete", cell.transform);
        inbox.GiftCellPrefab = cell;

        // The scene starts
        Frames.Play(1f / 60f);
        return inbox;
    }

    /// <summary>
    /// Lists the content container's children in child order with each one's FBGiftCell; each call
    /// sees the children as they are at that moment, so callers re-read it after every click.
    /// </summary>
    public static List<FBGiftCell> Cells(FBGiftInbox inbox) =>
        inbox.ScrollArea.contentContainer.transform.Cast<Transform>().Select(t => t.GetComponent<FBGiftCell>()).ToList();

    private static void InboxScene(string[] friendNames, string[] senders)
    {
        var inbox = BuildInbox();
        inbox.Populate(Requests(senders), Friends(friendNames, PlaceholderUrl),
            () => Say("onSendGifts: the friend selector opens"),
            (request, left) => Say($"gift from {request.From.Name} opened, {left} left"));
        // One frame lets pending Start calls and coroutines run before the state is first printed.
        Frames.Play(1f / 60f);
        Show(inbox);
        // First throws when Populate left no cell; the Delete click uses FirstOrDefault and is
        // skipped when none is left.
        Click(inbox, "Accept on the first cell", Cells(inbox).First().AcceptButton);
        Click(inbox, "Delete on the next cell", Cells(inbox).FirstOrDefault()?.DeleteButton);
        Click(inbox, "Accept All", inbox.AcceptAllButton);
        Click(inbox, "Send Gifts", inbox.SendGiftsButton);
    }

    private static void Click(FBGiftInbox inbox, string what, tk2dUIItem button)
    {
        if (button == null)
        {
            return;
        }
        // The FB lists only grow, so their counts before the click mark where this click's sends
        // and deletions start.
        int sent = FB.AppRequests.Count, deleted = FB.DeletedRequestIds.Count;
        Say("click " + what);
        button.SimulateClick();
        // A frame after the click lets any coroutine or tween it started take its first step
        // before the results are read.
        Frames.Play(1f / 60f);
        foreach (var request in FB.AppRequests.Skip(sent))
        {
            Say($"  gift sent to {string.Join(",", request.To)}: {request.Message}");
        }
        foreach (var id in FB.DeletedRequestIds.Skip(deleted))
        {
            Say("  request deleted: " + id);
        }
        Show(inbox);
    }

    private static void Show(FBGiftInbox inbox)
    {
        // The first use of UserManager.Instance loads the player from the configured persistence,
        // or creates a fresh one.
        Say($"  credits {UserManager.Instance.User.Credits}, inbox {(inbox.gameObject.activeSelf ? "open" : "closed")}, no-requests display {(inbox.NoRequestsDisplay.activeSelf ? "shown" : "hidden")}");
        foreach (var cell in Cells(inbox))
        {
            Say($"  cell at y={cell.transform.localPosition.y}: {cell.Name.text} (request {cell.Request.Id})");
        }
    }

    public static FBFriendCell BuildFriendCell()
    {
        var cell = Make<FBFriendCell>("FriendCell");
        cell.Image = Make<tk2dSprite>("Image", cell.transform);
        cell.Name = Make<tk2dTextMesh>("Name", cell.transform);
        cell.Checkbox = Make<tk2dUIToggleButton>("Checkbox", cell.transform);
        return cell;
    }

    private static void FriendScene(string name, string pictureUrl)
    {
        var cell = BuildFriendCell();
        cell.Populate(Friends(new[] { name }, pictureUrl)[0]);
        Frames.Play(2f / 60f);
        Say("name shown: " + cell.Name.text);
        Say("picture on the material: " + (cell.Image.GetComponent<Renderer>().material.mainTexture != null ? "yes" : "no"));
        Say("checked: " + cell.IsChecked());
        cell.Checkbox.IsOn = true;
        Say("checked after the checkbox is switched on: " + cell.IsChecked());
    }

    public static MapDot BuildMapDot(int level)
    {
        var dot = Make<MapDot>("Dot" + level);
        dot.Level = level;
        dot.gameObject.AddComponent<tk2dSprite>();
        return dot;
    }

    private static void MapDotScene(int playerLevel, int[] levels)
    {
        UserManager.Instance.User.Level.LevelNum = playerLevel;
        Say($"player at level {playerLevel}");
        var dots = levels.Select(BuildMapDot).ToList();
        var lit = new HashSet<MapDot>();
        // Plays half a second per level of the highest dot plus half a second: dots 3 and 7 give 4
        // seconds, 240 frames; an empty dot list makes Max throw.
        Frames.Play(levels.Max() * 0.5f + 0.5f, () =>
        {
            // lit.Add is true only the first time, so each dot is reported once, on the first
            // frame its sprite shows lobby_pin_light.
            foreach (var dot in dots.Where(d => d.GetComponent<tk2dSprite>().spriteName == "lobby_pin_light" && lit.Add(d)))
            {
                Say($"dot {dot.Level} lights");
            }
        });
        // Dots never seen lit are listed afterwards; duplicate levels still make separate dots,
        // each reported on its own.
        foreach (var dot in dots.Except(lit))
        {
            Say($"dot {dot.Level} stays dark");
        }
    }

    private static void ConfigScene()
    {
        Console.WriteLine("packages: " + string.Join(", ", PlatformConstants.GetPackageNames()));
        // Reads only the first configured gift, so the config must hold at least one.
        var gift = PlatformConstants.GetConfig<FacebookGiftConfig>().Gifts[0];
        Console.WriteLine($"gift: {gift.ObjectId}, \"{gift.Title}\", \"{gift.Message}\", {gift.Data}");
    }
}
