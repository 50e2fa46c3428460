/*
 * Runs the game-over screen. ShowPanel opens the view and, one second later, shows the crash image
 * and freezes time. Cancel then swaps to the results image. Show2 skips the crash step and shows
 * the results at once. Score() picks the player's best score for the current map's mode, and the
 * rank, achievement and pause screens use it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OverViewPresenter : ViewBase<OverViewPresenter>
{
    protected override void HandButton(GameObject btn)
    {
        switch (btn.name)
        {
            case "btnCancel":
                btnCancelActive();
                break;
            case "btnFree":
                GameManager.GetFreeCoint();
                break;
            case "btnRank":
                GameManager.ShowLeaderboardsRequested(Score(), 1);
                break;

            case "btnMenu":
                // Loads the scene at build index 0.
                SceneManager.LoadScene(0);
                break;
            case "btnRestart":
                GameMgr.Instance.StartGame();
                break;
            case "btnLevel":
                GameManager.ShowAchievementsRequested(Score());
                break;

            case "btnTG":
                GameManager.OpenDownload("com.moto.traffic.race.bush");
                break;
            case "btnRate":
                GameManager.RateGame();
                break;
            case "btnShare":
                GameManager.ShareOther();
                break;
            default:
                break;
        }
    }

    public void HidePanel()
    {
        ViewObject.SetActive(false);
    }


    /// <summary>
    /// Swaps from the crash image to the results image. Time stays frozen.
    /// </summary>
    public void btnCancelActive()
    {

        ImgDict["imgCrashed"].gameObject.SetActive(false);
        ImgDict["imgOver"].gameObject.SetActive(true);

    }
    public void ShowPanel()
    {
        ViewObject.SetActive(true);
        // Invoke finds the method by its string name, so renaming ShowImgCrashed stops this call.
        // Invoke also runs on scaled time, so it fires only while timeScale is above 0.
        Invoke("ShowImgCrashed", 1);
    }

    void ShowImgCrashed()
    {
        ImgDict["imgCrashed"].gameObject.SetActive(true);
        // Freezes the game after the crash image appears. Time stays at scale 0 until another
        // screen changes it.
        Time.timeScale = 0;
    }
    public void Show2()
    {
        ViewObject.gameObject.SetActive(true);
        ImgDict["imgBroken"].gameObject.SetActive(false);
        ImgDict["imgOver"].gameObject.SetActive(true);
        // Freezes time at once, because this path has no delayed crash step.
        Time.timeScale = 0;
    }

    /// <summary>
    /// 更新游戏结束后的信息
    /// </summary>
    /// <param name="score"></param>
    /// <param name="coins"></param>
    public void UpdateOverInfo(int score, int coins, int hightScore, float dis, float miss, float highSpeed)
    {
        TextDict["txtScore"].text = score + "";
        TextDict["txtCoins"].text = coins + "";
        TextDict["txtHightScore"].text = hightScore + "";
        // Rounds to one decimal, so a distance of 12.36 shows "12.4". The miss value below is
        // printed without rounding.
        TextDict["txtDistance"].text = System.Math.Round(dis, 1).ToString();
        TextDict["txtMiss"].text = miss.ToString();
        TextDict["txtHighSpeed"].text = System.Math.Round(highSpeed,1).ToString();
    }

    /// <summary>
    /// Maps the current mode to a saved best score: One to Score0, Two to Score1, Timer to Score2.
    /// Any other mode, such as No, returns -1.
    /// </summary>
    public int Score()
    {
        int score = -1;
        switch (MapManager.Instance.currentMap.type)
        {
            case Map.Type.One:
                score = PlayerManager.Instance.player.Score0;
                break;
            case Map.Type.Two:
                score = PlayerManager.Instance.player.Score1;
                break;
            case Map.Type.Timer:
                score = PlayerManager.Instance.player.Score2;
                break;
            default:
                break;
        }
        return score;
    }
}
