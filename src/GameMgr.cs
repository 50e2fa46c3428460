using UnityEngine;

/// <summary>
/// State of the game across scenes: the menu flags, the current run and its camera.
/// </summary>
public class GameMgr : MonoBehaviour
{
    public static GameMgr Instance;

    public bool police;
    public bool menuBack;
    public GameState GameState;
    public string garageName;
    public LineCarControl lineCarControl;

    public Transform mainCamera;
    public Transform[] cameraParents;
    public int currentCameraParentIndex;

    public int score;
    public float distance;
    public int miss;
    public float highSpeedAll;

    void Awake()
    {
        Instance = this;
    }

    public void SetCameraParent(int i)
    {
        mainCamera.SetParent(cameraParents[i]);
    }

    /// <summary>
    /// Begins a run: stats back to 0, time running, game view shown.
    /// </summary>
    public void StartGame()
    {
        GameState = GameState.PLAY;
        Time.timeScale = 1;
        score = 0;
        distance = 0;
        miss = 0;
        highSpeedAll = 0;
        OverViewPresenter.Instance.HidePanel();
        GameViewPresenter.Instance.ShowPanel();
    }
}
