/*
 * Runs the in-game pause screen. ShowPanel pauses the game, freezes time, syncs the controller,
 * mirror and sound labels and the two dropdowns with the saved settings, shows the run's stats and
 * disables every AudioSource in the scene. HidePanel enables them again and restarts the looping
 * ones. The camera and control dropdowns apply their choice at once through GameMgr and
 * InputSystem as well as storing it in SetManager. Quit and restart re-enable audio before loading
 * a scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class PauseViewPresenter : ViewBase<PauseViewPresenter>
{
    //两个下拉框
    public Dropdown dropCamera;

    public Dropdown dropControl;
    /// <summary>
    /// Gives each dropdown a new event object before adding the handler. Only these handlers are
    /// attached, and any listeners on the previous event objects no longer fire.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        Dropdown.DropdownEvent e = new Dropdown.DropdownEvent();
        dropCamera.onValueChanged = e;
        e.AddListener(DropCameraChange);

        Dropdown.DropdownEvent e2 = new Dropdown.DropdownEvent();
        dropControl.onValueChanged = e2;
        e2.AddListener(DropControlChange);
    }
    #region 切换场景
    void LoadScene(bool b)
    {
        if (b)
        {
            // Quitting goes to the garage scene named by GameMgr and notifies GameManager.
            // Restarting reloads the active scene by name.
            SceneManager.LoadScene(GameMgr.Instance.garageName);
            GameManager.ExitMenu();
        }
        else
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
    #endregion
    #region 按钮处理

    /// <summary>
    /// 继续游戏
    /// </summary>
    void ResumeGame()
    {
        // HidePanel brings the audio back first. Then the game view is shown and normal time speed
        // is restored.
        HidePanel();
        GameViewPresenter.Instance.ShowPanel();
        Time.timeScale = 1;
    }

    /// <summary>
    /// Reused scratch array for the AudioSource search. Most paths clear it after use.
    /// </summary>
    AudioSource[] audios;
    protected override void HandButton(GameObject btn)
    {
        SoundManager.Instance.PlayAudio("click");
        switch (btn.name)
        {
            case "btnResume":
                ResumeGame();
                break;
            case "btnShowQuit":
                ImgDict["imgQuit"].gameObject.SetActive(true);
                break;
            case "btnShowRestart":
                ImgDict["imgRestart"].gameObject.SetActive(true);
                break;
            case "btnShowSet":
                ImgDict["imgSet"].gameObject.SetActive(true);
                break;

            case "btnNoQuit":
                ImgDict["imgQuit"].gameObject.SetActive(false);
                break;

            case "btnYesQuit":
                // Audio was disabled by ShowPanel, so it is enabled again before leaving the
                // scene.
                audios = FindObjectsOfType<AudioSource>();
                for (int i = 0; i < audios.Length; i++)
                {
                    audios[i].enabled = true;
                }
                audios = null;
                LoadScene(true);

                break;
            case "btnYesRestart":
                audios = FindObjectsOfType<AudioSource>();
                for (int i = 0; i < audios.Length; i++)
                {
                    audios[i].enabled = true;
                }
                audios = null;
                LoadScene(false);

                break;
            case "btnNoRestart":
                ImgDict["imgRestart"].gameObject.SetActive(false);

                break;


            case "btnMirrors":
                // Toggles mirrors and updates the label, then applies the new state through
                // SetUseMirrors.
                SetManager.Instance.UseMirrors = !SetManager.Instance.UseMirrors;

                TextDict["txtMirrors"].text = SetManager.Instance.UseMirrors ? "On" : "Off";
                SetManager.Instance.SetUseMirrors(SetManager.Instance.UseMirrors);

                break;

            case "btnSound":
                // Only flips the stored mute flag. The label reads "Off" when muted.
                SetManager.Instance.SoundMute = !SetManager.Instance.SoundMute;

                TextDict["txtSound"].text = SetManager.Instance.SoundMute ? "Off" : "On";

                break;

            case "btnCloseSet":
                ImgDict["imgSet"].gameObject.SetActive(false);
                break;
            case "btnTG":
                GameManager.OpenDownload("com.racing.traffic.moto.d");
                break;
            case "btnLevel":
                GameManager.ShowAchievementsRequested(OverViewPresenter.Instance.Score());
                break;

            case "btnRank":
                GameManager.ShowLeaderboardsRequested(OverViewPresenter.Instance.Score(), 1);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Stores the new control type and applies it at once through SetDefController.
    /// </summary>
    public void DropControlChange(int i)
    {
        SetManager.Instance.ControlType = i;
        SetDefController();
    }
    public void SetDefController()
    {
        // 0 selects tilt, 1 buttons and 2 wheel. Any other stored value changes nothing.
        switch (SetManager.Instance.ControlType)
        {
            case 0:
                SetTiltController();
                break;
            case 1:
                SetButtonController();
                break;
            case 2:
                SetWheelController();
                break;
        }
    }

    void SetMirrorsAndSound()
    {
        TextDict["txtMirrors"].text = SetManager.Instance.UseMirrors ? "On" : "Off";
        TextDict["txtSound"].text = SetManager.Instance.SoundMute ? "Off" : "On";
    }
    void SetController(int ty)
    {
        // The index passed here matches the ControlType value: 0 for tilt, 1 for buttons, 2 for
        // wheel.
        InputSystem.inputSystem.SwitchController(ty);
    }
    void SetTiltController()
    {
        // Tilt is the only scheme that turns wheelControl off. The button and wheel schemes both
        // turn it on.
        GameMgr.Instance.lineCarControl.wheelControl = false;
        SetController(0);
    }
    void SetWheelController()
    {
        GameMgr.Instance.lineCarControl.wheelControl = true;
        SetController(2);
    }
    void SetButtonController()
    {
        GameMgr.Instance.lineCarControl.wheelControl = true;
        SetController(1);
    }
    //摄像机跟随偏移
    public void DropCameraChange(int i)
    {
        // Stores the camera choice and moves the camera to parent 0 to 3. The index is recorded as
        // the current one even when it is outside that range.
        SetManager.Instance.CameraType = i;

        switch (i)
        {
            case 0:
                GameMgr.Instance.SetCameraParent(0);
                break;
            case 1:
                GameMgr.Instance.SetCameraParent(1);
                break;
            case 2:
                GameMgr.Instance.SetCameraParent(2);

                break;
            case 3:
                GameMgr.Instance.SetCameraParent(3);
                break;
            default:
                break;

        }
        GameMgr.Instance.currentCameraParentIndex = i;
    }
    #endregion

    #region 其它
    /// <summary>
    /// 显示暂停面板
    /// </summary>
    public void ShowPanel()
    {
        // Each step below depends on the previous ones. The state is marked PAUSE and time is
        // frozen before the controls, labels and stats are refreshed.
        GameManager.GamePause();
        ViewObject.SetActive(true);
        GameMgr.Instance.GameState = GameState.PAUSE;

        Time.timeScale = 0;
        SetDefController();
        SetMirrorsAndSound();

        UpdatePauseInfo(GameMgr.Instance.score, GameMgr.Instance.distance, GameMgr.Instance.miss, GameMgr.Instance.highSpeedAll);

        // Setting a dropdown's value fires its onValueChanged when the value differs. The saved
        // camera and control settings are then applied again through the handlers above.
        dropCamera.value = GameMgr.Instance.currentCameraParentIndex;

        dropControl.value = SetManager.Instance.ControlType;

        // Disables every AudioSource found, which silences the game while paused. The array stays
        // in audios until HidePanel replaces it.
        audios = FindObjectsOfType<AudioSource>();
        for (int i = 0; i < audios.Length; i++)
        {
            audios[i].enabled = false;
        }

    }
    /// <summary>
    /// 隐藏暂停面板
    /// </summary>
    public void HidePanel()
    {
        ViewObject.SetActive(false);
        audios = FindObjectsOfType<AudioSource>();
        for (int i = 0; i < audios.Length; i++)
        {
            audios[i].enabled = true;
            // A disabled source stops playing. Only looping sources get Play called again, so
            // one-shot sounds are not restarted.
            if (audios[i].loop)
                audios[i].Play();
        }
        audios = null;
    }

    /// <summary>
    /// 更新暂停面板信息
    /// </summary>
    /// <param name="score"></param>
    /// <param name="dis"></param>
    /// <param name="miss"></param>
    /// <param name="high"></param>
    public void UpdatePauseInfo(int score, float dis, int miss, float high)
    {
        TextDict["txtScore"].text = score.ToString();
        // The "0.0" format keeps one decimal, so 3.456 shows "3.5KM" and 12 shows "12.0KM".
        TextDict["txtDistance"].text = dis.ToString("0.0") + "KM";
        TextDict["txtMiss"].text = miss.ToString();
        TextDict["txtHightSpeed"].text = high.ToString("0.0") + "SEC";
    }
    #endregion
}
