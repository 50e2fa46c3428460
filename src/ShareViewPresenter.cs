/*
 * Runs one panel in two forms. ShowPanel shows the Yes/No buttons under the QUIT title.
 * ShowPanelAndMore shows the panel, then hides those buttons and sets the MORE title. Left and
 * right buttons open download pages, and Yes quits the application.
 */
using UnityEngine;

public class ShareViewPresenter : ViewBase<ShareViewPresenter>
{
    public const string btnLeft = "btnLeft";
    public const string btnRight = "btnRight";
    public const string btnClose = "btnClose";
    public const string btnYes = "btnYes";
    public const string btnNo = "btnNo";

    public const string txtTitle = "txtTitle";

    public const string QUIT = "QUIT";
    public const string MORE = "MORE";

    #region 窗口
    public void ShowPanelAndMore()
    {
        // ShowPanel turns the Yes/No buttons on, so HideYesNo must run after it or the buttons
        // stay visible.
        ShowPanel();
        HideYesNo();
    }

    public void ShowPanel()
    {
        ViewObject.SetActive(true);
        ShowYesNo();
    }
    #endregion

    protected override void HandButton(GameObject btn)
    {
        SoundManager.Instance.PlayAudio("click");
        switch (btn.name)
        {
            case btnLeft:
                GameManager.OpenDownload("com.racing.traffic.moto.d");
                break;
            case btnRight:
                GameManager.OpenDownload("com.real.drift.racing.rdr");
                break;
            case btnClose:
                HidePanel();
                break;
            case btnYes:
                // Application.Quit has no effect when running in the editor.
                Application.Quit();
                break;
            case btnNo:
                HidePanel();
                break;
            default:
                break;
        }
    }

    #region 显示或隐藏按钮

    public void ShowYesNo()
    {
        ButtonDict[btnYes].gameObject.SetActive(true);
        ButtonDict[btnNo].gameObject.SetActive(true);

        TextDict[txtTitle].text = QUIT;
    }

    public void HideYesNo()
    {
        ButtonDict[btnYes].gameObject.SetActive(false);
        ButtonDict[btnNo].gameObject.SetActive(false);

        TextDict[txtTitle].text = MORE;
    }

    public void HidePanel()
    {
        ViewObject.SetActive(false);
    }
    #endregion

}
