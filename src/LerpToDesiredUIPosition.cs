/*
 * Eases a UI element toward either its on-screen or its hidden anchored position, and the space
 * key toggles between the two.
 */
using UnityEngine;

public class LerpToDesiredUIPosition : MonoBehaviour
{
    public float ease_factor = 0.1f;
    private RectTransform rt;
    private bool hidden = false;

    void Start()
    {
        rt = GetComponent<RectTransform>();
    }

    void Update()
    {
        ProcessControls();

        Vector2 desired_position = Vector2.zero;
        if (hidden)
        {
            desired_position = new Vector2(-272, 0);
        }

        // Each frame covers ease_factor of the remaining gap, not scaled by time. Hiding from 0
        // with 0.1 gives -27.2, then -51.68, closing in on -272.
        rt.anchoredPosition +=
            (desired_position - rt.anchoredPosition)
            * ease_factor;
    }

    private void ProcessControls()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            hidden = !hidden;
        }
    }
}
