/*
 * A trap that watches two directions by raycast and, when something named Player or Horse is in
 * line, slides out along that direction and back. Update starts a CheckRaycast coroutine on every
 * frame while the Moving flag is clear. The coroutine sets Moving while a strike is in progress,
 * so no second sequence starts until the trap has returned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BladeTrap : MonoBehaviour
{
    public float maxDistance = 10.0f; // Maximum distance the enemy can be for the raycast to hit
    private Vector3 originalPosition;
    private bool isMoving = false;
    private bool Moving = false;

    public Vector3 movementDirection1;
    public Vector3 movementDirection2;

    public float move_dist1;
    public float move_dist2;
    public float time1;
    public float time2;

    void Start()
    {
    }

    void Update()
    {
        // On a frame with no qualifying hit, the coroutine never reaches a yield, so it finishes
        // inside this StartCoroutine call. When there is a hit, Moving is set before the first
        // yield, so the next frame already skips this.
        if (!Moving) {
            StartCoroutine(CheckRaycast(maxDistance));
        }
    }
    private IEnumerator CheckRaycast(float dist)
    {
        RaycastHit hit;
        Vector3 fwd1 = transform.TransformDirection(movementDirection1);
        Vector3 fwd2 = transform.TransformDirection(movementDirection2);
        // visualize raycasts for debugging in game
        Debug.DrawRay(transform.position, transform.TransformDirection(movementDirection1) * maxDistance, Color.yellow);
        Debug.DrawRay(transform.position, transform.TransformDirection(movementDirection2) * maxDistance, Color.yellow);

        if (Physics.Raycast(transform.position, fwd1, out hit, dist)) {
            if (hit.collider.name.Contains("Player") || hit.collider.name.Contains("Horse")) {
                Moving = true;
                // The slide out takes time1 and the return takes 2*time1, so the return runs at
                // half speed. For example, move_dist1 = 3 and time1 = 0.5 gives 6 units/s out and
                // 3 units/s back, and the trap is busy for 1.5 s. The return target is taken from
                // the position when this line runs, so it lands on the start point only if the
                // outward move has finished.
                StartCoroutine(CoroutineUtilities.MoveObjectOverTime(transform, transform.position, transform.position + movementDirection1*move_dist1, time1));
                yield return new WaitForSeconds(time1);
                StartCoroutine(CoroutineUtilities.MoveObjectOverTime(transform, transform.position, transform.position + -movementDirection1*move_dist1, 2*time1));
                yield return new WaitForSeconds(2*time1);
                Moving = false;
            }
        }
        // The second direction is checked only after any first-direction strike has fully
        // finished, with a fresh raycast at that later moment.
        if (Physics.Raycast(transform.position, fwd2, out hit, dist)) {
            if (hit.collider.name.Contains("Player") || hit.collider.name.Contains("Horse")) {
                Moving = true;
                StartCoroutine(CoroutineUtilities.MoveObjectOverTime(transform, transform.position, transform.position + movementDirection2*move_dist2, time2));
                yield return new WaitForSeconds(time2);
                StartCoroutine(CoroutineUtilities.MoveObjectOverTime(transform, transform.position, transform.position + -movementDirection2*move_dist2, 2*time2));
                yield return new WaitForSeconds(2*time2);
                Moving = false;
            }
        }
    }
}
