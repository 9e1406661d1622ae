/*
 * Flies a thrown boomerang out along its owner's movement direction and then back. Each frame
 * while returning, it re-aims at the owner, and it destroys itself within one unit of the owner or
 * as soon as the owner is gone. Touching the Player on the way deals half a unit of damage.
 */
using UnityEngine;

public class GoriyaBoomerangControl : MonoBehaviour
{
    public static BoomerangControl Instance { get; private set; }
    private Rigidbody rb;
    public GameObject owner;
    public float throwSpeed = 9f;
    public float maxDistance = 5f;
    public float returnSpeed = 9f;
    public bool isReturning = false;
    private Vector3 startPoint;


    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        startPoint = transform.position;
        // Owner must already be set. GoriyaBoomerang assigns it right after Instantiate, before
        // Start runs.
        HumanoidMovement hm = owner.GetComponent<HumanoidMovement>();
        if (hm == null) Debug.Log("null movement component");

        rb.linearVelocity = hm.GetMovementDirection() * throwSpeed;
    }

    // Update is called once per frame
    void Update()
    {
        
        if (owner == null) {
            Destroy(gameObject);
            return;
        }
        // Spins at 720 degrees per second, which is two full turns.
        transform.Rotate(Vector3.forward * 720 * Time.deltaTime);

        // Switches to returning once the boomerang is 5 units from where it spawned. After that,
        // velocity is recomputed every frame, so it follows a moving owner.
        if (!isReturning && Vector3.Distance(startPoint, transform.position) >= maxDistance) {
            isReturning = true;
        }

        if (isReturning) {
            // return back to the owner position
            Vector3 directionToPosition = (owner.transform.position - transform.position).normalized;
            rb.linearVelocity = directionToPosition * returnSpeed;

            if (Vector3.Distance(transform.position, owner.transform.position) < 1f) {
                Destroy(gameObject);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only objects tagged Player are hurt. Each trigger entry flashes them, plays the hit
        // sound and removes 0.5 health.
        if (other.gameObject.tag == "Player")
        {
            HasHealth playerHealth = other.GetComponent<HasHealth>();
            playerHealth.StartCoroutine(Utils.flash_enemy(other.gameObject));
            AudioSource.PlayClipAtPoint(GameController.Instance.boomerang_hit_sound, Camera.main.transform.position);

            playerHealth.AlterHealth(-0.5f);
        }
    }
}
