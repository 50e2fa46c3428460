/*
 * Generic base that pairs a presenter with its view component of type T2 on the same GameObject.
 * Awake sets the static Instance and routes the view's OnSendMessage events into Execute.
 */
using UnityEngine;

public class ViewPresenterMono<T,T2> : MonoBehaviour where T2:ViewMono
{

    public static T Instance;

    public T2 ViewComponent;

    protected virtual void Awake()
    {
        ViewComponent = gameObject.GetComponent<T2>();

        // The static Instance is shared by all objects of type T, so the last one to run Awake
        // wins.
        Instance = GetComponent<T>();
        InitPanel();
    }

    protected virtual void Execute(ViewEvent ve,object o)
    {

    }

    protected virtual void InitPanel()
    {
        ViewComponent.OnSendMessage += Execute;
    }

    public virtual void ShowPanel()
    {
        ViewComponent.ShowPanel();
    }
    public virtual void HidePanel()
    {
        ViewComponent.HidePanel();
    }
}
