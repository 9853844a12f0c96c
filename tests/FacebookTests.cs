/*
 * Builds a gift inbox from three requests, two from Ann and one from Bob, with only Ann passed in
 * as a friend, and checks the listed cells and what each button does to credits, outgoing app
 * requests, deleted request ids and the layout of the cells left. Populate and Click each advance
 * one 1/60 second frame after acting so the inbox's frame-driven work has run before the asserts.
 * Saved credits are read back from the first persistence entry rather than from the user in
 * memory.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FacebookTests
{
    private readonly FBGiftInbox inbox = Program.BuildInbox();
    private readonly List<FBRequest> requests;
    private int sendGiftsCalls;

    public FacebookTests()
    {
        // The three requests get ids request1 to request3 in this order, as the delete and accept
        // asserts expect.
        requests = Program.Requests(new[] { "Ann", "Bob", "Ann" });
    }

    private void Populate(List<FBRequest> list)
    {
        // Only Ann is a friend, with a picture at the placeholder URL; the callback just counts
        // calls for SendGiftsClosesTheInbox.
        inbox.Populate(list, Program.Friends(new[] { "Ann" }, Program.PlaceholderUrl), () => sendGiftsCalls++, null);
        Frames.Play(1f / 60f);
    }

    private void Click(tk2dUIItem button)
    {
        button.SimulateClick();
        Frames.Play(1f / 60f);
    }

    private static double SavedCredits => PlatformConstants.Persistence[0].Load().Credits;

    [Fact]
    public void PopulateListsOneCellARequestOrTheNoRequestsDisplay()
    {
        Populate(requests);
        var cells = Program.Cells(inbox);
        // Cells stack 60 units apart downward from y 0, one per request in order; Bob is not in
        // the friends list, so his cell is expected to show the generic text and no picture.
        Assert.Equal(new[] { 0f, -60f, -120f }, cells.Select(c => c.transform.localPosition.y));
        Assert.Equal("A friend sent you a gift.", cells[1].Name.text);
        Assert.Equal("Ann sent you a gift.", cells[0].Name.text);
        Assert.NotNull(cells[0].Image.GetComponent<Renderer>().material.mainTexture);
        Assert.Null(cells[1].Image.GetComponent<Renderer>().material.mainTexture);
        Assert.False(inbox.NoRequestsDisplay.activeSelf);

        // A request with no sender still gets its cell, and accepting it drops the request
        Populate(new List<FBRequest> { new FBRequest { Id = "request4" } });
        Click(Assert.Single(Program.Cells(inbox)).AcceptButton);
        Assert.Equal("request4", FB.DeletedRequestIds.Last());

        Populate(new List<FBRequest>());
        Assert.Empty(Program.Cells(inbox));
        Assert.True(inbox.NoRequestsDisplay.activeSelf);
        Assert.False(inbox.AcceptAllButton.gameObject.activeSelf);
    }

    [Fact]
    public void AcceptSendsAGiftBackGrantsCreditsAndMovesTheCellsUp()
    {
        Populate(requests);
        double credits = UserManager.Instance.User.Credits;
        Click(Program.Cells(inbox)[0].AcceptButton);

        // Accepting one request grants 500 credits, sends a gift to its sender and moves the
        // remaining cells up to close the gap.
        Assert.Equal(credits + 500, SavedCredits);
        Assert.Equal(new[] { "Ann" }, FB.AppRequests.Last().To);
        Assert.Equal("request1", FB.DeletedRequestIds.Last());
        var cells = Program.Cells(inbox);
        Assert.Equal(new[] { "request2", "request3" }, cells.Select(c => c.Request.Id));
        Assert.Equal(new[] { 0f, -60f }, cells.Select(c => c.transform.localPosition.y));
    }

    [Fact]
    public void DeleteDropsTheRequestWithoutAGift()
    {
        Populate(requests);
        double credits = UserManager.Instance.User.Credits;
        int sent = FB.AppRequests.Count;
        Click(Program.Cells(inbox)[1].DeleteButton);

        Assert.Equal(credits, UserManager.Instance.User.Credits);
        Assert.Equal(sent, FB.AppRequests.Count);
        Assert.Equal("request2", FB.DeletedRequestIds.Last());
        Assert.Equal(new[] { 0f, -60f }, Program.Cells(inbox).Select(c => c.transform.localPosition.y));
    }

    [Fact]
    public void AcceptAllSendsOneGiftToEveryDistinctSender()
    {
        Populate(requests);
        double credits = UserManager.Instance.User.Credits;
        int sent = FB.AppRequests.Count;
        Click(inbox.AcceptAllButton);

        // Three accepted requests give 500 each, but Ann's two requests collapse into a single app
        // request addressed to Ann and Bob.
        Assert.Equal(credits + 1500, SavedCredits);
        Assert.Equal(sent + 1, FB.AppRequests.Count);
        Assert.Equal(new[] { "Ann", "Bob" }, FB.AppRequests.Last().To);
        Assert.Contains("Bob", MFSDialog.SentRequests);
        Assert.Equal(new[] { "request1", "request2", "request3" }, FB.DeletedRequestIds.TakeLast(3));
        Assert.Empty(Program.Cells(inbox));
        Assert.True(inbox.NoRequestsDisplay.activeSelf);
    }

    [Fact]
    public void SendGiftsClosesTheInbox()
    {
        Populate(requests);
        Click(inbox.SendGiftsButton);
        Assert.False(inbox.gameObject.activeSelf);
        Assert.Equal(1, sendGiftsCalls);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void FriendCellShowsTheFriendAndItsCheckbox(bool pictureLoads)
    {
        var cell = Program.BuildFriendCell();
        // With a nonexistent file path the picture cannot load and the cell must keep no texture;
        // two frames are played before checking either case.
        cell.Populate(Program.Friends(new[] { "Ann" }, pictureLoads ? Program.PlaceholderUrl : "file:///no/such/picture.png")[0]);
        Frames.Play(2f / 60f);

        Assert.Equal("Ann", cell.Name.text);
        Assert.Equal(pictureLoads, cell.Image.GetComponent<Renderer>().material.mainTexture != null);
        Assert.False(cell.IsChecked());
        cell.Checkbox.IsOn = true;
        Assert.True(cell.IsChecked());
    }
}
