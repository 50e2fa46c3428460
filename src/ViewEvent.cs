/// <summary>
/// What a view sends its presenter.
/// </summary>
public enum ViewEvent
{
    Click
}
