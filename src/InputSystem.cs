/*
 * Keeps one input controller object active: SwitchController shows the one at index ty and hides
 * the rest, so an index out of range hides them all.
 */
using UnityEngine;

public class InputSystem : MonoBehaviour
{
    public static InputSystem inputSystem;

    // 0 tilt, 1 buttons, 2 wheel.
    public GameObject[] controllers;

    void Awake()
    {
        inputSystem = this;
    }

    public void SwitchController(int ty)
    {
        for (int i = 0; i < controllers.Length; i++)
        {
            controllers[i].SetActive(i == ty);
        }
    }
}
