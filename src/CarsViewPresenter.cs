/*
 * Presenter for car selection: every click plays the click sound, and Next hides this panel, then
 * shows the map panel, its scene page and the promotion panel.
 */
using UnityEngine;

/// <summary>
/// Car selection. Next opens map selection.
/// </summary>
public class CarsViewPresenter : ViewBase<CarsViewPresenter>
{
    public const string btnNext = "btnNext";

    protected override void HandButton(GameObject btn)
    {
        SoundManager.Instance.PlayAudio("click");
        switch (btn.name)
        {
            case btnNext:
                HidePanel();
                MapViewPresenter.Instance.ShowPanel();
                MapViewPresenter.Instance.ShowScene();
                PopularizeViewPresenter.Instance.ShowPanel();
                break;
            default:
                break;
        }
    }
}
