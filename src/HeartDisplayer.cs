/*
 * Shows the linked HasHealth value in a UI Text each frame, or a fixed 99 while god mode is on.
 * The placeholder "3" set in Start is overwritten on the first Update that has both references.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeartDisplayer : MonoBehaviour
{
    private Text text_component;
    public HasHealth hasHealth;

    void Start()
    {
        text_component = GetComponent<Text>();
        text_component.text = "3"; // Example initializtion
        Debug.Log("Health: " + hasHealth.getHealth().ToString());
    }

    void Update()
    {
        if (GodModeManager.god_mode) {
            text_component.text = 99.ToString();
            return;
        }
        if (hasHealth != null && text_component != null) {
            text_component.text = hasHealth.getHealth().ToString();
        }
    }

}
