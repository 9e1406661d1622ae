using UnityEngine;

/// <summary>
/// Alpha1 toggles god mode, which the displayers, ReceiveDamage and ScoreBoardDisplay read.
/// </summary>
public class GodModeManager : MonoBehaviour
{
    public static bool god_mode = false;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            god_mode = !god_mode;
        }
    }
}
