/*
 * Damages the player when an enemy or a fireball touches it through a trigger or a collision,
 * unless god mode or hit-stun invincibility is on, and then starts the hit stun. A collision with
 * an object whose name contains "Wallmaster" instead moves the player and the camera to a fixed
 * spot.
 */
using UnityEngine;

public class ReceiveDamage : MonoBehaviour
{
    public HitStun hitStun;
    public HasHealth playerHealth;
    void Start()
    {
        hitStun = GetComponent<HitStun>();
        playerHealth = GetComponent<HasHealth>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Enemy") || other.CompareTag("Fireball"))
        {
            if (!GodModeManager.god_mode && !hitStun.isInvincible)
            {

                // The other object must carry a DamageAmount component, whose value is subtracted
                // from health below.
                float damage_amount = other.gameObject.GetComponent<DamageAmount>().damage_amount;

                AudioSource.PlayClipAtPoint(GameController.Instance.hit_player_sound, Camera.main.transform.position);

                playerHealth.AlterHealth(-damage_amount);

                // TriggerHitStun2 sets isInvincible before its first yield, so any further hit in
                // this frame is ignored.
                StartCoroutine(hitStun.TriggerHitStun2());
            }
        }
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("Enemy") || other.gameObject.CompareTag("Fireball"))
        {
            // This check comes before the god-mode test, so the move happens even in god mode and
            // deals no damage.
            if (other.gameObject.name.Contains("Wallmaster"))
            {
                transform.position = new Vector3(39.5f, 3f, 0);
                // The camera is placed 3.5 units above the player, at z -10.
                GameObject.Find("Main Camera").transform.position = new Vector3(39.5f, 6.5f, -10);

                return;
            }
            
            if (!GodModeManager.god_mode && !hitStun.isInvincible)
            {

                float damage_amount = other.gameObject.GetComponent<DamageAmount>().damage_amount;

                AudioSource.PlayClipAtPoint(GameController.Instance.hit_player_sound, Camera.main.transform.position);

                playerHealth.AlterHealth(-damage_amount);

                StartCoroutine(hitStun.TriggerHitStun2());
            }
        }
    }
}
