/*
 * Shows one friend in a list. Populate writes the name, stores the user and starts a picture
 * download whose callback puts the texture on the sprite's material and rewrites its mesh UVs.
 * IsChecked reports the toggle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FBFriendCell : MonoBehaviour {
    // Properties
    public FBUser User { get; set; }

    // References
    public tk2dSprite Image;
    public tk2dTextMesh Name;
    public tk2dUIToggleButton Checkbox;

    void Start()
    {
    }

    /// <summary>
    /// A cell with no checkbox assigned counts as unselected.
    /// </summary>
    public bool IsChecked()
    {
        if (Checkbox == null)
        {
            return false;
        }

        return Checkbox.IsOn;
    }

    public void Populate(FBUser user)
    {
        if (Name != null && !String.IsNullOrEmpty(user.Name))
        {
            Name.text = user.Name;
        }
		
        // The callback runs only after the download ends, so User below is already set by then. A
        // failed download only logs and leaves the picture unchanged.
        StartCoroutine(LoadProfilePic(user.ImageUrl, (Texture2D t) => {
            if (t == null) {
                Debug.LogError("Bad texture from profile pic");
                return;
            }

            // Fix the texture
            var renderer = Image.gameObject.GetComponent<Renderer>();
            renderer.material.mainTexture = t;

            // Then fix the uvs
            var mf = Image.gameObject.GetComponent<MeshFilter>();
            // Setting the four corners to 0 and 1 makes the quad show the whole downloaded image
            // rather than the sprite's original region.
            var uv = mf.sharedMesh.uv;
            uv[0] = new Vector2(0,0);
            uv[1] = new Vector2(1,0);
            uv[2] = new Vector2(0,1);
            uv[3] = new Vector2(1,1);
            mf.sharedMesh.uv = uv;
        }));
		
        User = user;
    }
	
    private IEnumerator LoadProfilePic(string url, Action<Texture2D> callback)
    {
        using (WWW www = new WWW(url)) {
            yield return www;

            if (callback != null) {
                callback(String.IsNullOrEmpty(www.error) ? www.texture : null);
            }
        }
    }
}
