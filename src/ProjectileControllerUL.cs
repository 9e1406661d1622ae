/*
 * Slides its object from its spawn point to one unit left and one unit up over 0.3 seconds, then
 * destroys it once that time ends.
 */
using UnityEngine;
using System.Collections;

public class ProjectileControllerUL : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(MoveProjectile());
    }

    private IEnumerator MoveProjectile()
    {
        Vector3 startPosition = transform.position;

        StartCoroutine(CoroutineUtilities.MoveObjectOverTime(transform, startPosition, 
        startPosition + new Vector3(-1,1,0), 0.3f));
 
        yield return new WaitForSeconds(0.3f);
        Destroy(gameObject);
    }
}
