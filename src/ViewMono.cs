using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The view beside a presenter: its panel, and the panel's buttons, images and texts by GameObject
/// name, hidden ones too. A panel nested in this one keeps its own.
/// </summary>
public class ViewMono : MonoBehaviour
{
    public GameObject ViewObject;

    public Dictionary<string, Button> ButtonDict = new Dictionary<string, Button>();
    public Dictionary<string, Image> ImgDict = new Dictionary<string, Image>();
    public Dictionary<string, Text> TextDict = new Dictionary<string, Text>();

    // Each click is sent with the button's GameObject.
    public event System.Action<ViewEvent, object> OnSendMessage;

    void Awake()
    {
        Collect(ImgDict);
        Collect(TextDict);
        foreach (Button b in Collect(ButtonDict))
        {
            b.onClick.AddListener(() => OnSendMessage(ViewEvent.Click, b.gameObject));
        }
    }

    IEnumerable<C> Collect<C>(Dictionary<string, C> dict) where C : Component
    {
        foreach (C c in ViewObject.GetComponentsInChildren<C>(true))
        {
            if (c.GetComponentInParent<ViewMono>(true) == this)
                dict[c.name] = c;
        }
        return dict.Values;
    }

    public void ShowPanel()
    {
        ViewObject.SetActive(true);
    }

    public void HidePanel()
    {
        ViewObject.SetActive(false);
    }
}
