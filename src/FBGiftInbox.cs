/*
 * Runs the gift inbox panel. Populate rebuilds one FBGiftCell per request inside the scroll area
 * and routes each cell's accept and delete back here. Accepting one gift or all of them deletes
 * the request through FacebookManager, removes the cell and grants credits. It also returns a gift
 * to the senders when Start found a gift config. GiftCells is the shared list of live cells, and
 * ClearCell keeps it, the row positions and the empty display in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

using HOEaseType = Holoville.HOTween.EaseType;
using HOTweenComponent = Holoville.HOTween.Core.ABSTweenComponent;
using HOTweenDelegate = Holoville.HOTween.Core.TweenDelegate;
using HOTweenParms = Holoville.HOTween.TweenParms;

public class FBGiftInbox : MonoBehaviour
{
    // This could be odd if the cell sprite isn't pixel perfect
    // but that means I've got bigger problems than the inbox.
    static int CellSpaceY = 60;

    // References
    public tk2dUIItem CloseButton;
    public tk2dUIItem AcceptAllButton;
    public tk2dUIItem SendGiftsButton;
    public tk2dUIScrollableArea ScrollArea;
    public GameObject NoRequestsDisplay;
    public FBGiftCell GiftCellPrefab;

    private List<FBGiftCell> GiftCells;

    private Action OnSendGifts;
    private Action<FBRequest, int> OnOpenGift;

    private FacebookGiftConfig Config;
    private OpenGraphGift GiftConfig;

    private void Start()
    {
        if(CloseButton != null)
        {
            CloseButton.OnClick += CloseButton_OnClick;
        }

        if(AcceptAllButton != null)
        {
            AcceptAllButton.OnClick += AcceptAllButton_OnClick;
        }

        if(SendGiftsButton != null)
        {
            SendGiftsButton.OnClick += SendGiftsButton_OnClick;
        }

        Config = PlatformConstants.GetConfig<FacebookGiftConfig>();
        if(Config == null)
        {
            Debug.LogWarning("FacebookGiftConfig not defined. Unable to send gifts");
        }
        else if(Config.Gifts != null && Config.Gifts.Count > 0)
        {
            // Only the first configured gift is used for return gifts. Without one, accepting
            // still grants credits but sends nothing back.
            GiftConfig = Config.Gifts[0];
        }
    }

    private void ClearDisplay()
    {
        if(GiftCells == null || GiftCells.Count == 0)
        {
            return;
        }

        foreach(var gc in GiftCells)
        {
            Destroy(gc.gameObject);
        }
    }
    
    public void Populate(List<FBRequest> requests, List<FBUser> friends, Action onSendGifts, Action<FBRequest, int> onOpenGift)
    {
        if(GiftCellPrefab == null)
        {
            Debug.LogError("GiftCellPrefab not defined in FBGiftInbox");
            return;
        }

        if(ScrollArea == null || ScrollArea.contentContainer == null)
        {
            Debug.LogError("ContentContainer for the scroll area is invalid");
            return;
        }

        // Old cell objects are destroyed before the list is replaced, so repopulating doesn't
        // stack new rows over old ones.
        ClearDisplay();

        OnSendGifts = onSendGifts;
        OnOpenGift = onOpenGift;

        GiftCells = new List<FBGiftCell>();

        // Display stuff
        bool noRequests = requests == null || requests.Count == 0;

        ShowOutOfGifts(noRequests);

        if(!noRequests)
        {
            for (int i = 0; i < requests.Count; i++)
            {
                var cell = Instantiate(GiftCellPrefab, Vector3.zero, Quaternion.identity) as FBGiftCell;
                cell.transform.parent = ScrollArea.contentContainer.transform;
                // Rows stack downward 60 units apart, so the third request (i = 2) lands at y =
                // -120.
                cell.transform.localPosition = new Vector3(0, i * -CellSpaceY);

                // Name and picture come from the friends entry whose Id matches the sender. No
                // match gives a null friend and the cell's fallback label.
                var friend = requests[i].From == null ? null : friends.FirstOrDefault(f => f.Id == requests[i].From.Id);
                cell.Populate(
                    requests[i], friend,
                    this.OnRequestAccept,
                    this.OnRequestDelete);
                GiftCells.Add(cell);
            }
        }

        // Finish up by fixing the length to allow scrolling
        ScrollArea.ContentLength = ScrollArea.MeasureContentLength();
    }

    private void ShowOutOfGifts(bool value)
    {
        NoRequestsDisplay.SetActive(value);
        // The accept-all button is hidden whenever the empty display is shown.
        AcceptAllButton.gameObject.SetActive(!value);
    }

    private void Close()
    {
        this.gameObject.SetActive(false);
    }

    private void OnRequestAccept(FBGiftCell cell)
    {
        if(GiftConfig != null && cell.Request.From != null)
        {
            var to = new[] { cell.Request.From.Id };
            FacebookManager.Instance.SendGift(GiftConfig.ObjectId, GiftConfig.Message, to, GiftConfig.Title, GiftConfig.Data);
        }
        // The cell is removed before GrantGift, so OnOpenGift receives the count left afterwards:
        // accepting one of three gifts reports 2. Unity's Destroy takes effect at the end of the
        // frame, so the cell's Dispose has not yet cleared Request and the lines below can still
        // read it.
        ClearCell(cell);

        GrantGift(cell.Request);

        FacebookManager.Instance.DeleteRequest(cell.Request.Id);
    }

    private void OnRequestDelete(FBGiftCell cell)
    {
        ClearCell(cell);
        FacebookManager.Instance.DeleteRequest(cell.Request.Id);
    }

    private void AcceptAllButton_OnClick()
    {
        // Accept gifts for every request we've got
        if(GiftCells == null || GiftCells.Count == 0)
        {
            return;
        }

        var requestorIds = new List<string>();
        // This loop iterates a copy because ClearCell removes from GiftCells during the loop.
        // Cells whose Request is null are skipped and stay listed.
        var cells = new List<FBGiftCell>(GiftCells);
        foreach(var cell in cells)
        {
            var req = cell.Request;
            if (req == null)
            {
                continue;
            }

            if (req.From != null && !String.IsNullOrEmpty(req.From.Id))
            {
                requestorIds.Add(req.From.Id);
            }

            FacebookManager.Instance.DeleteRequest(req.Id);

            // No repositioning is done here, since every cell with a request is being removed.
            ClearCell(cell, false);

            GrantGift(req);
        }

        if(requestorIds.Count > 0 && GiftConfig != null)
        {
            // Duplicate senders get one gift: requests from A, B and A send a single gift to [A,
            // B]. Each Id is also added to MFSDialog.SentRequests.
            var ids = requestorIds.Distinct().ToArray();
            foreach (var id in ids)
            {
                MFSDialog.SentRequests.Add(id);
            }
            FacebookManager.Instance.SendGift(GiftConfig.ObjectId, GiftConfig.Message, ids, GiftConfig.Title, GiftConfig.Data);
        }
    }

    private void CloseButton_OnClick()
    {
        Close();
    }

    private void SendGiftsButton_OnClick()
    {
        Close();
        if(OnSendGifts != null)
        {
            OnSendGifts();
        }
    }

    private void GrantGift(FBRequest request)
    {
        // Give credits, provide details
        UserManager.Instance.User.Credits += 500;
        // Each gift adds 500 credits and saves the user before the callback is told.
        UserManager.Instance.Save(true);

        // Notify that the user got a gift
        if(OnOpenGift != null)
        {
            OnOpenGift(request, GiftCells.Count);
        }
    }

    private void ClearCell(FBGiftCell cell, bool animate = true)
    {
        var index = GiftCells.IndexOf(cell);
        if (index < 0)
        {
            // A cell not in the list is only disposed, so its buttons stop firing and nothing
            // moves.
            cell.Dispose();
            return;
        }

        // Remove this cell since we've claimed it
        GiftCells.Remove(cell);
        Destroy(cell.gameObject);

        // We're out of gifts, be all friendly about it
        if (GiftCells.Count == 0)
        {
            // The last removal shows the empty display and skips repositioning.
            ShowOutOfGifts(true);
            return;
        }

        if(!animate)
        {
            return;
        }

        // The animate flag controls only this step, which sets positions directly. Removing index
        // 1 of four moves the former rows 2 and 3 to y = -60 and -120.
        for (int i = index; i < GiftCells.Count; i++)
        {
            var postGiftCell = GiftCells[i];
            postGiftCell.transform.localPosition = new Vector3(0, i * -CellSpaceY);
        }
    }
}
