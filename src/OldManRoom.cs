/*
 * Shows a UI canvas only while the player is inside this object's trigger, and hides it at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class OldManRoom : MonoBehaviour
{
    public Canvas uiCanvas;

    void Start()
    {
        uiCanvas.gameObject.SetActive(false);
    }
    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("Trigger");
        if (other.CompareTag("Player"))
        {
            uiCanvas.gameObject.SetActive(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            uiCanvas.gameObject.SetActive(false);
        }
    }
}
