// Stand-in for the 2D Toolkit (tk2d) plug-in: the text, sprite, button and scroll area members the game calls, drawing nothing.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text;

    public void Commit()
    {
    }
}

public class tk2dSprite : MonoBehaviour
{
    /// <summary>
    /// The sprite last set, kept so it can be read back.
    /// </summary>
    public string spriteName;

    public void SetSprite(string _name)
    {
        spriteName = _name;
    }
}

public class tk2dUIItem : MonoBehaviour
{
    public event System.Action OnClick;

    /// <summary>
    /// The host's click.
    /// </summary>
    public void Click()
    {
        if (OnClick != null)
        {
            OnClick();
        }
    }
}

public class tk2dUIScrollableArea : MonoBehaviour
{
    public float ContentLength;

    /// <summary>
    /// Set by the host, as a scene would.
    /// </summary>
    public GameObject contentContainer;

    /// <summary>
    /// The height from the highest to the lowest active object under the content container.
    /// </summary>
    public float MeasureContentLength()
    {
        float f_top = float.MinValue;
        float f_bottom = float.MaxValue;
        foreach (Transform o_item in contentContainer.transform.GetComponentsInChildren<Transform>())
        {
            if (o_item != contentContainer.transform)
            {
                f_top = System.Math.Max(f_top, o_item.position.y);
                f_bottom = System.Math.Min(f_bottom, o_item.position.y);
            }
        }

        return (f_top < f_bottom) ? 0 : f_top - f_bottom;
    }
}
