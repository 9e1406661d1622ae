/*
 * Keeps the first SwordControl as the static Instance, destroys later copies, and damages
 * Enemy-tagged objects entering its trigger.
 */
using UnityEngine;

public class SwordControl : MonoBehaviour
{
    public static SwordControl Instance { get; private set; }
    private void Awake()
    {
        //funny singleton destroyer
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Enemy")
        {
            // Passes -1 and the player's current direction_vector to DealHealth.
            Utils.DealHealth(other.gameObject, -1, ArrowKeyMovement.direction_vector);
        }
    }
}
