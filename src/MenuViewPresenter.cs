/*
 * Runs the main menu. Start marks the game state as HOME, picks which panel to show and resets
 * time to normal speed. HandButton dispatches menu presses by button name to other presenters or
 * GameManager calls. The rank and achievement buttons both report the highest of the player's
 * three saved scores.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.UI;

public class MenuViewPresenter : ViewBase<MenuViewPresenter>
{
    public const string btnMore = "btnMore";
    public const string btnPlay = "btnPlay";
    public const string btnExit = "btnExit";
    public const string btnRate = "btnRate";
    public const string btnShare = "btnShare";
    public const string btnRank = "btnRank";
    public const string btnLevel = "btnLevel";
    public const string btnSet = "btnSet";

    public const string btnGetFree = "btnGetFree";
    public const string btnGame1 = "btnGame1";



    public const string txtTickets = "txtTickets";
    // Use this for initialization
    void Start()
    {
        // Sets the time scale back to 1 so the menu runs at normal speed even if a pause or
        // game-over screen left it at 0.
        GameMgr.Instance.GameState = GameState.HOME;

        ShowPanel();

        Time.timeScale = 1;
    }

    public void ShowPanel()
    {
        // When menuBack is false, the menu is skipped and the car screen opens straight away.
        // GameStart runs in both cases.
        if (!GameMgr.Instance.menuBack)
        {

            CarsViewPresenter.Instance.ShowPanel();
        }
        else
        {
            ViewObject.SetActive(true);
        }

        GameManager.GameStart();
    }
    protected override void HandButton(GameObject btn)
    {
        switch (btn.name)
        {
            case btnMore:
                // Opens the share panel in its MORE form, without the Yes/No buttons.
                ShareViewPresenter.Instance.ShowPanelAndMore();
                break;
            case btnPlay:
                CarsViewPresenter.Instance.ShowPanel();
                ViewObject.SetActive(false);
                break;
            case btnExit:
                // Calls GameManager.ExitGame, then shows the share panel with its QUIT title and
                // Yes/No buttons. Only its Yes button actually quits the application.
                GameManager.ExitGame();
                ShareViewPresenter.Instance.ShowPanel();
                break;
            case btnRate:
                GameManager.RateGame();
                break;
            case btnShare:
                GameManager.ShareOther();
                break;
            case btnRank:
                // Takes the highest of the three scores. For example, scores 120, 300 and 90 give
                // m = 300, which is submitted to the leaderboard.
                int m = PlayerManager.Instance.player.Score0;
                if (PlayerManager.Instance.player.Score1 > m)
                {
                    m = PlayerManager.Instance.player.Score1;
                }
                if (PlayerManager.Instance.player.Score2 > m)
                {
                    m = PlayerManager.Instance.player.Score2;
                }
                GameManager.ShowLeaderboardsRequested(m, 1);
                break;
            case btnLevel:
                // Uses the same maximum as the rank button. For example, scores 50, 40 and 70 give
                // n = 70 for achievements.
                int n = PlayerManager.Instance.player.Score0;
                if (PlayerManager.Instance.player.Score1 > n)
                {
                    n = PlayerManager.Instance.player.Score1;
                }
                if (PlayerManager.Instance.player.Score2 > n)
                {
                    n = PlayerManager.Instance.player.Score2;
                }
                GameManager.ShowAchievementsRequested(n);
                break;
            case btnSet:
                SetViewPresenter.Instance.ShowSeting();
                break;
            case btnGetFree:
                GameManager.GetFreeCoint();
                break;
            case btnGame1:
                GameManager.OpenDownload("com.racing.traffic.moto.d");
                break;
            default:
                break;
        }
        // The click sound plays after the action here, for every press including unmatched ones.
        SoundManager.Instance.PlayAudio("click");
    }
}
