/*
 * One row of the gift inbox. Populate stores the request and the accept and delete callbacks, sets
 * the label and loads the sender's picture. The two buttons then hand the cell back through those
 * callbacks. Dispose drops the callbacks and unsubscribes the button handlers. It runs from
 * OnDestroy and can also be called by the owner, after which clicks do nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FBGiftCell : MonoBehaviour {
    public FBRequest Request { get; private set; }

    // References
    public tk2dSprite Image;
    public tk2dTextMesh Name;
    public tk2dUIItem AcceptButton;
    public tk2dUIItem DeleteButton;

    private Action<FBGiftCell> OnAccept;
    private Action<FBGiftCell> OnDelete;

    void Start()
    {
        if (AcceptButton != null)
        {
            AcceptButton.OnClick += AcceptButton_OnClick;
        }

        if (DeleteButton != null)
        {
            DeleteButton.OnClick += DeleteButton_OnClick;
        }
    }

    public void Populate(FBRequest request, FBUser friend, Action<FBGiftCell> onAccept, Action<FBGiftCell> onDelete)
    {
        Request = request;
        OnAccept = onAccept;
        OnDelete = onDelete;

        // With no matching friend the label uses the generic name, but the label is only written
        // when the request has a sender.
        var givenName = friend != null ? friend.FirstName : "A friend";
        if (Name != null && request.From != null)
        {
            Name.text = givenName + " sent you a gift.";
        }

        // No friend means no picture URL, so the prefab's image stays.
        if (friend != null)
        {
            // As in the friend cell, a failed download just logs. A success replaces the material
            // texture and stretches the first four UVs over the whole image.
            StartCoroutine(LoadProfilePic(friend.ImageUrl, (Texture2D t) => {
                if (t == null) {
                    Debug.LogError("Bad texture from profile pic");
                    return;
                }

                // Fix the texture
                var renderer = Image.gameObject.GetComponent<Renderer>();
                renderer.material.mainTexture = t;

                // Then fix the uvs
                var mf = Image.gameObject.GetComponent<MeshFilter>();
                var uv = mf.sharedMesh.uv;
                uv[0] = new Vector2(0, 0);
                uv[1] = new Vector2(1, 0);
                uv[2] = new Vector2(0, 1);
                uv[3] = new Vector2(1, 1);
                mf.sharedMesh.uv = uv;
            }));
        }
    }

    public void Dispose()
    {
        OnAccept = null;
        OnDelete = null;
        Request = null;

        if (AcceptButton != null)
        {
            AcceptButton.OnClick -= AcceptButton_OnClick;
        }

        if (DeleteButton != null)
        {
            DeleteButton.OnClick -= DeleteButton_OnClick;
        }
    }

    void OnDestroy()
    {
        Dispose();
    }

    void DeleteButton_OnClick()
    {
        if (OnDelete != null)
        {
            OnDelete(this);
        }
    }

    void AcceptButton_OnClick()
    {
        if (OnAccept != null)
        {
            OnAccept(this);
        }
    }

    private IEnumerator LoadProfilePic(string url, Action<Texture2D> callback)
    {
        using (WWW www = new WWW(url))
        {
            yield return www;

            if (callback != null)
            {
                callback(String.IsNullOrEmpty(www.error) ? www.texture : null);
            }
        }
    }
}
