/*
 * Coroutines that move a transform in a straight line over a duration of game time, one step per
 * frame, and then snap it onto the end point. The second one also looks ahead with a ray each
 * frame and turns back when it meets a collider with a given name.
 */
using UnityEngine;
using System.Collections;

public class CoroutineUtilities
{
    // moves gameobject in set duration
    public static IEnumerator MoveObjectOverTime(Transform target, Vector3 initial_pos, Vector3 dest_pos, float duration_sec)
    {
        float initial_time = Time.time;
        // Both reads of Time.time fall in the same frame, so progress starts at 0 and the loop
        // runs. A zero duration gives 0/0, which is NaN in float arithmetic, so the loop is
        // skipped and the target jumps straight to dest_pos.
        float progress = (Time.time - initial_time) / duration_sec;

        while (progress < 1f)
        {
            progress = (Time.time - initial_time) / duration_sec;
            // Example: with a 2.5 s duration, 1 s in gives progress 0.4, and the target sits 40%
            // of the way along; Lerp clamps any progress past 1.
            Vector3 lerp_pos = Vector3.Lerp(initial_pos, dest_pos, progress);
            target.position = lerp_pos;

            yield return null;
        }

        target.position = dest_pos;
    }

    public static IEnumerator MoveGelOverTime(Transform target, Vector3 initial_pos, Vector3 dest_pos, float duration_sec, string wallName)
    {
        float initial_time = Time.time;
        float progress = (Time.time - initial_time) / duration_sec;

        while (progress < 1f)
        {
            progress = (Time.time - initial_time) / duration_sec;
            Vector3 lerp_pos = Vector3.Lerp(initial_pos, dest_pos, progress);
            Vector3 dir = (lerp_pos - target.position).normalized;
            float distance = Vector3.Distance(target.position, lerp_pos);

            RaycastHit hit;
            // The ray reaches twice this frame's step, so the wall is seen one step before the
            // target would reach it.
            if (Physics.Raycast(target.position, dir, out hit, 2 * distance))
            {
                Debug.Log("Entered Raycast if!");
                if (hit.collider.name == wallName)
                {
                    Debug.Log("Name if!");
                    // On hitting the wall, the trip reverses from where the target now stands back
                    // to the first start point, and the clock restarts, so the way back takes the
                    // full duration again.
                    dest_pos = initial_pos;
                    initial_pos = target.position;
                    initial_time = Time.time;
                    progress = 0f;
                    // continue skips the yield, so the reversed step runs in this same frame.
                    continue;
                }
            }

            target.position = lerp_pos;

            yield return null;
        }

        target.position = dest_pos;
    }


}
