/*
 * Makes a mounted rider hop two units over an obstacle when it bumps into a collider on a jumpable
 * layer while facing along that layer's axis. During the arc, movement input and the box collider
 * are off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Jump : MonoBehaviour
{
    public float duration_sec = 0.5f;
    public float height = 1f;
    public AnimationCurve curve;

    private void OnCollisionEnter(Collision other)
    {
        int layer = other.gameObject.layer;
        // Horizontal-jump layers need left or right facing, and vertical-jump layers need up or
        // down. Either case also requires MountHorse.isMounted.
        if (((LayerMask.LayerToName(layer) == "CanJumpHorizontal" && (ArrowKeyMovement.current_direction == "left" || ArrowKeyMovement.current_direction == "right")) 
            || (LayerMask.LayerToName(layer) == "CanJumpVertical" && (ArrowKeyMovement.current_direction == "up" || ArrowKeyMovement.current_direction == "down"))) && MountHorse.isMounted) {
            // Lands two units along the shared facing vector, for example from (0,0,0) facing
            // right to (2,0,0).
            StartCoroutine(MoveParabola(transform.position, transform.position + ArrowKeyMovement.direction_vector*2, height, duration_sec));
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }

    private IEnumerator MoveParabola(Vector3 start, Vector3 end, float height, float duration) {
        // Turned off so input and collisions cannot disturb the scripted path. Both are restored
        // only when the arc completes.
        GetComponent<ArrowKeyMovement>().enabled = false;
        GetComponent<BoxCollider>().enabled = false;

        float time = 0f;
        while (time < duration) {
            time += Time.deltaTime;
            float t = time / duration;

            Vector3 pos = Vector3.Lerp(start, end, t);
            // Adds a sine bump on top of the straight line: nothing at t=0 and t=1, and the full
            // height at t=0.5.
            pos.y += height * Mathf.Sin(t * Mathf.PI);
            transform.position = pos;
            yield return null;
        }
        // The last step can push t past 1, so the position is snapped to the exact end.
        transform.position = end;
        GetComponent<ArrowKeyMovement>().enabled = true;
        GetComponent<BoxCollider>().enabled = true;
    }

}
