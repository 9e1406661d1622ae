/*
 * Puts the player into a short stun after a hit. Movement input is switched off, the body is
 * stopped and pushed back against its stored direction when the way is clear, and the sprite
 * flickers. isInvincible stays set until the stun ends. The two coroutines differ only in logging
 * and in the length of the final wait.
 */
using UnityEngine;
using System.Collections;

public class HitStun : MonoBehaviour
{
    public bool isInvincible = false;
    public float knockbackForce = 2f;

    private Rigidbody rb;

    private SpriteRenderer spriteRenderer;
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        rb = GetComponent<Rigidbody>();
    }

    public IEnumerator TriggerHitStun(Collision collision)
    {
        // This is set before the first yield, so it is already true when StartCoroutine returns,
        // and a second hit in the same frame finds the player invincible.
        isInvincible = true;

        var movementScript = GetComponent<ArrowKeyMovement>();

        movementScript.enabled = false;

        Vector3 knockbackDirection;

        // The push goes against the direction stored on ArrowKeyMovement.
        knockbackDirection = -ArrowKeyMovement.direction_vector;


        // Multiplying by zero clears the current velocity, so physics adds nothing to the scripted
        // knockback.
        rb.linearVelocity = knockbackDirection * 0f;

        RaycastHit hit;
        Vector3 dest = transform.TransformDirection(knockbackDirection);

        // The knockback covers 2 units in 0.2 s only if no collider lies within 2.5 units;
        // otherwise the player stays where it is.
        if (!Physics.Raycast(transform.position, dest, out hit, 2.5f))
        {
            StartCoroutine(CoroutineUtilities.MoveObjectOverTime(transform, transform.position, transform.position + knockbackDirection * 2f, 0.2f));
        }

        if (spriteRenderer != null)
        {
            // Five toggles 0.1 s apart take 0.5 s and leave the sprite hidden, which is why it is
            // switched back on after the loop.
            for (var i = 0f; i < 5; i += 1f)
            {
                spriteRenderer.enabled = !spriteRenderer.enabled;
                yield return new WaitForSeconds(0.1f);
            }

            spriteRenderer.enabled = true;
        }



        // With a sprite, the stun lasts about 1.5 s in all (0.5 s of flicker plus 1 s), and
        // movement comes back only after that.
        yield return new WaitForSeconds(1f);

        isInvincible = false;

        movementScript.enabled = true;
    }

    public IEnumerator TriggerHitStun2()
    {
        isInvincible = true;
        Debug.Log("In hit stun");
        var movementScript = GetComponent<ArrowKeyMovement>();

        movementScript.enabled = false;

        Vector3 knockbackDirection;
        knockbackDirection = -ArrowKeyMovement.direction_vector;

        rb.linearVelocity = knockbackDirection * 0f;

        RaycastHit hit;
        Vector3 dest = transform.TransformDirection(knockbackDirection);

        if (!Physics.Raycast(transform.position, dest, out hit, 2.5f))
        {
            Debug.Log("Doing hit stun");
            StartCoroutine(CoroutineUtilities.MoveObjectOverTime(transform, transform.position, transform.position + knockbackDirection * 2f, 0.2f));
        }
        else
        {
            Debug.Log("Skipping hit stun");
        }

        if (spriteRenderer != null)
        {
            for (var i = 0f; i < 5; i += 1f)
            {
                spriteRenderer.enabled = !spriteRenderer.enabled;
                yield return new WaitForSeconds(0.1f);
            }

            spriteRenderer.enabled = true;
        }



        // This wait is shorter than in TriggerHitStun, giving about 1.1 s in all with the flicker.
        yield return new WaitForSeconds(.6f);

        isInvincible = false;

        movementScript.enabled = true;
    }
}
