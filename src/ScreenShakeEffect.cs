/*
 * Keeps one shared instance that shakes its object each frame by jumping its local position to
 * random points, then returns it to its parent's origin.
 */
using UnityEngine;
using System.Collections;

public class ScreenShakeEffect : MonoBehaviour
{
    public static ScreenShakeEffect instance;

    void Start()
    {
        if (instance != null && instance != this)
        {
            // Destroy(this) removes only this component, not its GameObject.
            Destroy(this);
        }
        else
        {
            instance = this;
        }
    }

    public static void Shake(float duration, float radius)
    {
        // instance must already have been set by a Start call.
        instance.StartCoroutine(instance.ShakeEffect(duration, radius));
    }

    public IEnumerator ShakeEffect(float duration, float radius)
    {
        for (float t = 0f; t < duration; t += Time.deltaTime)
        {
            // Each frame the offset is a random point at exactly radius from the origin.
            transform.localPosition = Random.onUnitSphere * radius;
            yield return null;
        }

        transform.localPosition = Vector3.zero;
    }
}
