/*
 * Runs the settings window opened from the menu. Sound and mirror buttons toggle flags on
 * SetManager and update the labels. The two dropdowns only store their values in SetManager and do
 * not apply them. The window hides the car container while open and restores it when closed.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetViewPresenter : ViewBase<SetViewPresenter>
{
    public const string btnSound = "btnSound";
    public const string btnMirrors = "btnMirrors";
    public const string btnClose = "btnClose";

    public const string txtSound = "txtSound";
    public const string txtMirrors = "txtMirrors";

    public const string imgSet = "imgSet";
    public const string off = "off";
    public const string on = "on";
    public Dropdown dropCamera;

    public Dropdown dropControl;
    protected override void Awake()
    {
        base.Awake();
        // Gives each dropdown a fresh event object with a single handler, so only these handlers
        // are attached.
        Dropdown.DropdownEvent e = new Dropdown.DropdownEvent();
        dropCamera.onValueChanged = e;
        e.AddListener(DropCameraChange);

        Dropdown.DropdownEvent e2 = new Dropdown.DropdownEvent();
        dropControl.onValueChanged = e2;
        e2.AddListener(DropControlChange);
    }

    public GameObject carContiner;
    protected override void HandButton(GameObject btn)
    {
        SoundManager.Instance.PlayAudio("click");
        switch (btn.name)
        {
            case btnSound:
                // Toggles mute and relabels, then calls PlayBGM after the flag has changed. The
                // toggle labels use the lowercase constants.
                SetManager.Instance.SoundMute = !SetManager.Instance.SoundMute;
                UpdateSound(SetManager.Instance.SoundMute ? off : on);
                SoundManager.Instance.PlayBGM();
                break;
            case btnMirrors:
                SetManager.Instance.UseMirrors = !SetManager.Instance.UseMirrors;
                UpdateMirrors(SetManager.Instance.UseMirrors ? on : off);
                break;
            case btnClose:
                HidePanel();
                break;
            default:
                break;
        }
    }

    public void DropControlChange(int i)
    {
        SetManager.Instance.ControlType = i;
    }

    /// <summary>
    /// 摄像机跟随偏移
    /// </summary>
    /// <param name="i"></param>
    public void DropCameraChange(int i)
    {
        SetManager.Instance.CameraType = i;
    }
    #region 更新设置状态
    public void UpdateSound(string str)
    {
        TextDict[SetViewPresenter.txtSound].text = str;
    }

    public void UpdateMirrors(string str)
    {
        TextDict[SetViewPresenter.txtMirrors].text = str;
    }
    #endregion

    /// <summary>
    /// Hides the car container and shows the settings image.
    /// </summary>
    public void ShowSetWindow()
    {
        carContiner.SetActive(false);
        ViewObject.SetActive(true);
        ImgDict[SetViewPresenter.imgSet].gameObject.SetActive(true);
    }

    public void HidePanel()
    {
        ViewObject.SetActive(false);
        carContiner.SetActive(true);
    }

    public void ShowSeting()
    {
        ShowSetWindow();
        UpdateSound(SetManager.Instance.SoundMute ? "Off" : "On");
        UpdateMirrors(SetManager.Instance.UseMirrors ? "On" : "Off");
        // Setting these values fires the dropdown handlers when the value changes. They only write
        // the same settings back.
        dropCamera.value = SetManager.Instance.CameraType;
        dropControl.value = SetManager.Instance.ControlType;
    }

}
