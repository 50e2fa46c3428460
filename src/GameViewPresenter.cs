using UnityEngine;

/// <summary>
/// The in-game view. The play scene's start begins a run.
/// </summary>
public class GameViewPresenter : ViewBase<GameViewPresenter>
{
    public const string btnPause = "btnPause";

    void Start()
    {
        GameMgr.Instance.StartGame();
    }

    protected override void HandButton(GameObject btn)
    {
        SoundManager.Instance.PlayAudio("click");
        switch (btn.name)
        {
            case btnPause:
                HidePanel();
                PauseViewPresenter.Instance.ShowPanel();
                break;
            default:
                break;
        }
    }
}
