/*
 * Runs the map and game-mode selection screen. HandButton routes each press by the button
 * GameObject's name into map selection, map unlocking with coins, mode selection, page switching
 * or starting play. The chosen map and its mode live on the shared MapManager.Instance.currentMap,
 * and GameMgr.Instance.police is set from that mode. The screen has two pages, imgScene for maps
 * and imgType for modes, and only one is active at a time. ShowScene fills the lock covers and
 * prices, and ShowType fills the best scores.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MapViewPresenter : ViewBase<MapViewPresenter>
{
    public const string btnMap0 = "btnMap0";
    public const string btnMap1 = "btnMap1";
    public const string btnType0 = "btnType0";
    public const string btnType1 = "btnType1";
    public const string btnType2 = "btnType2";
    public const string btnType3 = "btnType3";

    public const string btnPlay = "btnPlay";
    public const string btnNext = "btnNext";

    public const string btnBack = "btnBack";
    public const string btnBack1 = "btnBack1";
    public const string btnLocked0 = "btnLocked0";
    public const string btnLocked1 = "btnLocked1";
    public const string btnGetFree = "btnGetFree";

    public const string btnGetFreeCoins = "btnGetFreeCoins";

    public GameObject carContatiner;
    /// <summary>
    /// Plays the click sound for every press, even an unmatched one. The switch compares the
    /// pressed GameObject's name with the constants above, so a button renamed in the scene falls
    /// through to default and does nothing.
    /// </summary>
    protected override void HandButton(GameObject btn)
    {
        SoundManager.Instance.PlayAudio("click");
        switch (btn.name)
        {
            case btnMap0:
                SelectedMap(0);
                break;
            case btnMap1:
                SelectedMap(1);
                break;
            case btnType0:
                SelectedType(0);
                break;
            case btnType1:
                SelectedType(1);
                break;
            case btnType2:
                SelectedType(2);
                break;
            case btnType3:
                SelectedType(3);
                break;

            case btnPlay:
                // Police follows the current map's mode as it stands now: on for mode One, off for
                // any other, whatever was picked earlier.
                GameMgr.Instance.police = MapManager.Instance.currentMap.type == Map.Type.One;
                // The scene name is built from the map Id, so Id 1 loads "Play1". Unity switches
                // scenes after the current frame, so GameManager.LoadGame still runs while this
                // scene is active.
                SceneManager.LoadScene("Play" + MapManager.Instance.currentMap.Id);
                GameManager.LoadGame();
                break;
            case btnNext:
                // Fills the mode scores and swaps to the mode page, then closes the promotion
                // panel.
                ShowType();
                PopularizeViewPresenter.Instance.HidePanel();
                break;
            case btnBack:
                // Leaves map selection and shows the car screen again. HidePanel also re-enables
                // the car container.
                HidePanel();
                CarsViewPresenter.Instance.ShowPanel();
                break;
            case btnBack1:
                // Goes back from the mode page to the map page without changing currentMap or its
                // mode.
                ImgDict["imgScene"].gameObject.SetActive(true);
                ImgDict["imgType"].gameObject.SetActive(false);
                break;
            case btnLocked0:
                UnLockedMap(0);
                break;
            case btnLocked1:
                UnLockedMap(1);
                break;

            case btnGetFree:
                GameManager.GetFreeCoint();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Unlocks map i only when PlayerManager.GetCoins returns true for that map's Price. The
    /// unlocked map also becomes the current one, and a failed check shows a tip instead.
    /// </summary>
    void UnLockedMap(int i)
    {
        if (PlayerManager.Instance.GetCoins(MapManager.Instance.mapList[i].Price))
        {
            MapManager.Instance.currentMap = MapManager.Instance.mapList[i];
            MapManager.Instance.currentMap.Locked = false;
            // Locked was just set to false, so this hides the lock cover over map i.
            ButtonDict["btnLocked" + i].gameObject.SetActive(MapManager.Instance.mapList[i].Locked);
            // Refreshes the coin label after the GetCoins call.
            UpdateCoins();
        }
        else
        {
            TipViewPresenter.Instance.UpdateTipMessage("NOT Enough Coins");
        }
    }

    /// <summary>
    /// 选择地点
    /// </summary>
    /// <param name="i"></param>
    void SelectedMap(int i)
    {
        // A locked map cannot be picked. The player only gets a tip, and currentMap keeps its
        // previous value.
        if (MapManager.Instance.mapList[i].Locked)
        {
            TipViewPresenter.Instance.UpdateTipMessage("UnLocked");
        }
        else
        {
            MapManager.Instance.currentMap = MapManager.Instance.mapList[i];
            // Moves the selection highlight onto the pressed map button by copying that button's
            // world position.
            ImgDict["imgMapbg"].rectTransform.position = ButtonDict["btnMap" + i].GetComponent<RectTransform>().position;
        }
    }

    /// <summary>
    /// 选择模式
    /// </summary>
    /// <param name="i"></param>
    void SelectedType(int i)
    {
        // Moves the mode highlight first, so the highlight follows any index, even one that
        // matches no case below.
        ImgDict["imgMapbg2"].rectTransform.position = ButtonDict["btnType" + i].GetComponent<RectTransform>().position;
        switch (i)
        {
            case 0:
                // Writes the mode onto the current map object itself, which is what btnPlay and
                // OverViewPresenter.Score read later.
                MapManager.Instance.currentMap.type = Map.Type.One;
                GameMgr.Instance.police = true;
                break;
            case 1:
                MapManager.Instance.currentMap.type = Map.Type.Two;
                break;
            case 2:
                MapManager.Instance.currentMap.type = Map.Type.Timer;
                break;
            case 3:
                MapManager.Instance.currentMap.type = Map.Type.No;
                break;
            default:
                break;
        }
    }
    #region 窗口
    /// <summary>
    /// Hides the car container while the map screen is open and resets police to false. The police
    /// flag is then set again from the map's mode when play starts.
    /// </summary>
    public void ShowPanel()
    {
        ViewObject.SetActive(true);
        carContatiner.SetActive(false);
        UpdateCoins();
        GameMgr.Instance.police = false;
    }
    public void HidePanel()
    {
        ViewObject.SetActive(false);
        // Restores the car container and closes the promotion panel with this screen.
        carContatiner.SetActive(true);
        PopularizeViewPresenter.Instance.HidePanel();
    }

    /// <summary>
    /// 显示场景地点
    /// </summary>
    public void ShowScene()
    {
        UpdateCoins();
        // Runs once per map in mapList, so there must be a "btnLocked" + i button and a
        // "txtMapPrice" + i text for every index. With two maps these are btnLocked0/1 and
        // txtMapPrice0/1.
        for (int i = 0; i < MapManager.Instance.mapList.Count; i++)
        {
            ButtonDict["btnLocked" + i].gameObject.SetActive(MapManager.Instance.mapList[i].Locked);
            TextDict["txtMapPrice" + i].text = MapManager.Instance.mapList[i].Price.ToString();
        }
        ImgDict["imgScene"].gameObject.SetActive(true);
        ImgDict["imgType"].gameObject.SetActive(false);
    }

    /// <summary>
    /// 显示地点类型
    /// </summary>
    public void ShowType()
    {
        // Only three score slots exist, for modes One, Two and Timer, as indices 0 to 2. Mode No
        // has no score shown.
        UpdateTextScore(0, PlayerManager.Instance.player.Score0);
        UpdateTextScore(1, PlayerManager.Instance.player.Score1);
        UpdateTextScore(2, PlayerManager.Instance.player.Score2);

        ImgDict["imgType"].gameObject.SetActive(true);
        ImgDict["imgScene"].gameObject.SetActive(false);
    }

    /// <summary>
    /// 更新玩家当前的硬币
    /// </summary>
    public void UpdateCoins()
    {
        // Shows the coin count from PlayerManager as plain integer text.
        TextDict["txtPlayerCoin"].text = PlayerManager.Instance.player.Coins.ToString();
    }

    /// <summary>
    /// 更新文本分数
    /// </summary>
    /// <param name="id"></param>
    /// <param name="score"></param>
    public void UpdateTextScore(int id, int score)
    {
        TextDict["txtTypeScore" + id].text = score.ToString();
    }
    #endregion
}
