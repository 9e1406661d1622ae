/*
 * Fixes the target frame rate at 60 with vsync off, as soon as the component wakes.
 */
using UnityEngine;

public class EECS494Helper : MonoBehaviour
{
    private void Awake()
    {
        ConfigureGame();
    }

    private void ConfigureGame()
    {
        Debug.Log("Setting desired framerate to 60fps. Disabling vsync.");
        Application.targetFrameRate = 60;
        QualitySettings.vSyncCount = 0;
    }
}
