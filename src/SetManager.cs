/*
 * Holds the settings as plain fields that other scripts read; SetUseMirrors only shows or hides
 * the mirror objects and leaves UseMirrors as it is.
 */
using UnityEngine;

public class SetManager : MonoBehaviour
{
    public static SetManager Instance;

    public bool SoundMute;
    public bool UseMirrors;
    public int ControlType;
    public int CameraType;

    public GameObject[] mirrors;

    void Awake()
    {
        Instance = this;
    }

    public void SetUseMirrors(bool b)
    {
        for (int i = 0; i < mirrors.Length; i++)
        {
            mirrors[i].SetActive(b);
        }
    }
}
