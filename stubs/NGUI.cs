// Stand-in for NGUI: widgets that keep their colour, sprite name and label text
// (a change of a label's text is printed), and an anchor with its pixel offset.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    Color widgetColor = new Color(1f, 1f, 1f, 1f);

    public Color color
    {
        get { return widgetColor; }
        set { widgetColor = value; }
    }

    // NGUI sizes the widget to its sprite's pixels here; the stand-in has no pixel sizes.
    public virtual void MakePixelPerfect()
    {
    }
}

public class UISprite : UIWidget
{
    public string spriteName { get; set; }
}

public class UILabel : UIWidget
{
    string labelText = "";

    public string text
    {
        get { return labelText; }
        set
        {
            string newText = value ?? "";
            if (newText == labelText)
            {
                return;
            }
            labelText = newText;
            UnityEngine.Engine.Print("[label] " + gameObject.name + ": " + labelText);
        }
    }
}

public class UIAnchor : MonoBehaviour
{
    public Vector2 pixelOffset;
}
