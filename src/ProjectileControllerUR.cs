/*
 * Starts moving this object from its position toward a point one unit up and one unit right, with
 * 0.3 as the duration, then destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ProjectileControllerUR : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(MoveProjectile());
    }
    IEnumerator MoveProjectile()
    {
        Vector3 original_position=transform.position;
        StartCoroutine(CoroutineUtilities.MoveObjectOverTime(this.transform, original_position, original_position+new Vector3(1,1,0),0.3f));
        // Waiting the same 0.3 seconds as the move means the object is removed once the move has
        // run.
        yield return new WaitForSeconds(0.3f);
        Destroy(this.gameObject);
    }
}
