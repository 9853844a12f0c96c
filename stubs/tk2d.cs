// Stand-in for 2D Toolkit (tk2d), which can't be had here: the sprite, text mesh and UI
// components that the game's scripts call, on the UnityEngine stand-in. Nothing is drawn.
using System;
using System.Linq;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public Color color = Color.white;
    public string spriteName { get; private set; }

    public void SetSprite(string name) => spriteName = name;

    private void Awake()
    {
        gameObject.AddComponent<Renderer>();
        gameObject.AddComponent<MeshFilter>().sharedMesh = new Mesh { uv = new Vector2[4] };
    }
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text;
    public Vector3 scale = new Vector3(1f, 1f, 1f);

    private void Awake() => gameObject.AddComponent<Renderer>();
}

public class tk2dUIItem : MonoBehaviour
{
    public event Action OnClick;

    /// <summary>The host's click on the item.</summary>
    public void SimulateClick() => OnClick?.Invoke();
}

public class tk2dUIToggleButton : MonoBehaviour
{
    public bool IsOn { get; set; }
}

public class tk2dUIScrollableArea : MonoBehaviour
{
    public GameObject contentContainer;
    public float ContentLength;

    /// <summary>The span of the content's children along the scroll axis.</summary>
    public float MeasureContentLength()
    {
        var ys = contentContainer.transform.Cast<Transform>().Select(t => t.localPosition.y).ToList();
        return ys.Count == 0 ? 0f : ys.Max() - ys.Min();
    }
}
