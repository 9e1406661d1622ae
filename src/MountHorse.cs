using UnityEngine;

/// <summary>
/// Puts the player on the horse. The static isMounted flag is read by other scripts to gate jumps
/// and cooldowns.
/// </summary>
public class MountHorse : MonoBehaviour
{
    public static bool isMounted = false;
    private Transform horseTransform;
    private Rigidbody rb;
    /// <summary>
    /// Also subtracted on dismount so the player lands near where they mounted.
    /// </summary>
    private Vector3 mountOffset = new Vector3(-0.1f, 0.5f, 0);
    private GameObject horse;
    private HorseControl horse_control;
    private HasInventory inventory;
    private Collector collector;
    public GameObject SecondaryWeaponUI;
    public GameObject FeedCarrotUI;
    public GameObject mountUI;
    public GameObject dismountUI;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        horse = GameObject.Find("Horse");
        horse_control = horse.GetComponent<HorseControl>();
        inventory = GetComponent<HasInventory>();
        collector = GetComponent<Collector>();
        FeedCarrotUI.SetActive(false);
    }
    private void OnTriggerStay(Collider other)
    {
    }

    // Update is called once per frame
    void Update()
    {
        // if in range of the horse and not mounted and 'c' is pressed, then mount
        // otherwise if 'c' was pressed while mounted, then end ride
        if (!isMounted && Input.GetKeyDown(KeyCode.C) && HorseControl.canMount && CustomLevel.is_custom_level && ArrowKeyMovement.controlsOn && Vector3.Distance(transform.position, horse.transform.position) < 2.5f) {
            SetRideState();
            // Snaps onto the horse and clears physics velocity so leftover momentum does not pull
            // the player off.
            transform.position = horseTransform.position + mountOffset;
            rb.linearVelocity = Vector3.zero;
            rb.angularVelocity = Vector3.zero;
            horse_control.StartTimer();

        } else if (isMounted && Input.GetKeyDown(KeyCode.C) && CustomLevel.is_custom_level && ArrowKeyMovement.controlsOn) {
            Dismount();
        }

        // Re-pins the player every frame, because the player's own movement and collider are off
        // while riding.
        if (isMounted == true && transform != null && horseTransform != null)
        {
            transform.position = horseTransform.position + mountOffset;
        }
    }
    
    /// <summary>
    /// Hands input to the horse and swaps the HUD to the riding prompts. Dismount must undo each
    /// toggle made here.
    /// </summary>
    public void SetRideState() {
        // give up control to target
        isMounted = true;
        horseTransform = horse.transform;
        collector.enabled = false;

        // disable arrow key movement, collider, user input etc
        GetComponent<ArrowKeyMovement>().enabled = false;
        GetComponent<Player>().enabled = false;
        GetComponent<BoxCollider>().enabled = false;

        // enabling arrow key movement in target
        horseTransform.GetComponent<ArrowKeyMovement>().enabled = true;
        SecondaryWeaponUI.SetActive(false);
        FeedCarrotUI.SetActive(true);
        mountUI.SetActive(false);
        dismountUI.SetActive(true);
    }
    public void Dismount()
    {
        
        isMounted = false;
        transform.position -= mountOffset;
        // undoing enabling/disabling to revert to originsl gamestate
        GetComponent<ArrowKeyMovement>().enabled = true;
        GetComponent<Player>().enabled = true;
        GetComponent<BoxCollider>().enabled = true;
        ArrowKeyMovement horse_movement = horseTransform.GetComponent<ArrowKeyMovement>();
        // Velocity is zeroed before the horse's movement is turned off, or the horse would keep
        // sliding.
        horse_movement.rb.linearVelocity = Vector3.zero;
        horse_movement.enabled = false;
        collector.enabled = true;
        FeedCarrotUI.SetActive(false);
        SecondaryWeaponUI.SetActive(true);
        dismountUI.SetActive(false);
        mountUI.SetActive(true);
    }
}
