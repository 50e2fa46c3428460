using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Presenter over a ViewMono: its panel and named parts, and each click handed to HandButton.
/// </summary>
public class ViewBase<T> : ViewPresenterMono<T, ViewMono>
{
    public GameObject ViewObject { get { return ViewComponent.ViewObject; } }
    public Dictionary<string, Button> ButtonDict { get { return ViewComponent.ButtonDict; } }
    public Dictionary<string, Image> ImgDict { get { return ViewComponent.ImgDict; } }
    public Dictionary<string, Text> TextDict { get { return ViewComponent.TextDict; } }

    protected override void Execute(ViewEvent ve, object o)
    {
        HandButton((GameObject)o);
    }

    protected virtual void HandButton(GameObject btn)
    {

    }
}
