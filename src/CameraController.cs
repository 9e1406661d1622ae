/*
 * Slides the camera by a given offset over a set time, and ends only after the shared move
 * coroutine has finished.
 */
using UnityEngine;
using System.Collections;
public class CameraController : MonoBehaviour
{

    void Start()
    {

    }

    public IEnumerator TransitionOnPlayerTrigger(Vector3 transition, float time)
    {
        Vector3 initial_pos = transform.position;
        Vector3 dest_pos = transform.position + transition;

        yield return StartCoroutine(CoroutineUtilities.MoveObjectOverTime(transform, initial_pos, dest_pos, time));
    }
}
