/*
 * Static bridge from the game to Android: each public method passes a fixed method name and its
 * arguments to Call. Call looks up UnityPlayer's currentActivity and invokes that method on it. A
 * new AndroidJavaClass is made on every call; nothing is cached or shared between calls, and no
 * result comes back.
 */
using UnityEngine;

/// <summary>
/// Bridge to the Android side: each call runs the current activity's method of the same name.
/// </summary>
public static class GameManager
{
    static void Call(string method, params object[] args)
    {
        AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        player.GetStatic<AndroidJavaObject>("currentActivity").Call(method, args);
    }

    public static void LoadGame()
    {
        Call("LoadGame");
    }

    public static void GameStart()
    {
        Call("GameStart");
    }

    public static void GamePause()
    {
        Call("GamePause");
    }

    public static void ExitMenu()
    {
        Call("ExitMenu");
    }

    public static void ExitGame()
    {
        Call("ExitGame");
    }

    public static void RateGame()
    {
        Call("RateGame");
    }

    public static void ShareOther()
    {
        Call("ShareOther");
    }

    public static void GetFreeCoint()
    {
        Call("GetFreeCoint");
    }

    public static void ShowLeaderboardsRequested(int score, int board)
    {
        Call("ShowLeaderboardsRequested", score, board);
    }

    public static void ShowAchievementsRequested(int score)
    {
        Call("ShowAchievementsRequested", score);
    }

    public static void OpenDownload(string package)
    {
        Call("OpenDownload", package);
    }
}
