/*
 * Moves its object one unit down and one unit left from its spawn point over 0.3 seconds, then
 * destroys it. The destroy wait matches the move duration.
 */
using UnityEngine;
using System.Collections;

public class ProjectileControllerBL : MonoBehaviour
{
    void Start()
    {
        Debug.Log("Start function running.");
        StartCoroutine(MoveProjectile());
    }

    private IEnumerator MoveProjectile()
    {
        Vector3 startPosition = transform.position;

        Debug.Log("Move function to be called.");
        // The move runs as a separate coroutine, so this one can wait the same 0.3 seconds
        // alongside it.
        StartCoroutine(CoroutineUtilities.MoveObjectOverTime(transform, startPosition, 
        startPosition + new Vector3(-1,-1,0), 0.3f));
        Debug.Log("Move function called");

        yield return new WaitForSeconds(0.3f);
        Debug.Log("Destroying projectile.");
        Destroy(gameObject);
    }
}
