/*
 * Limits riding time with a timer shown on a slider. While mounted, the timer drains only when the
 * horse moves at least speedThreshold. Pressing Z spends a carrot to add two seconds, up to
 * maxRideTime. Reaching zero starts a cooldown that dismounts and stuns the player, plays an angry
 * animation, and blocks remounting until mountCooldownTimer runs out. The static canMount flag and
 * MountHorse.isMounted tie this to other scripts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HorseControl : MonoBehaviour
{
    /// <summary>
    /// This is the upper bound for rideTimer. The timer starts and resets at half of it, which is 5
    /// seconds with the default 10.
    /// </summary>
    public float maxRideTime = 10f;
    public float rideTimer; 
    private float mountCooldownTimer;
    public float speedThreshold = 0.05f;
    public float mountCooldownTime = 5f;
    /// <summary>
    /// Static, so it is shared by every instance. StartCooldown clears it and HandleCooldown sets
    /// it back.
    /// </summary>
    public static bool canMount = true;
    private bool isCooldownActive = false;
    private Rigidbody rb;

    MountHorse mount_comp;
    public Slider HorseTimeSlider; 
    private SpriteRenderer LinkSpriteRenderer;
    private ArrowKeyMovement LinkMovement;
    HasInventory inventory;
    private GameObject playerobj;

    public Sprite mad_sprite1;
    public Sprite mad_sprite2;
    public Sprite mad_sprite3;
    public Sprite normal_sprite;
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        playerobj = GameObject.Find("Player");
        LinkSpriteRenderer = playerobj.GetComponent<SpriteRenderer>();
        LinkMovement = playerobj.GetComponent<ArrowKeyMovement>();
        mount_comp = playerobj.GetComponent<MountHorse>();
        inventory = playerobj.GetComponent<HasInventory>();
        rideTimer = maxRideTime/2;
        HorseTimeSlider.gameObject.SetActive(false);
    }

    void Update()
    {
        // The cooldown is ticked first, so if it ends this frame, the rest of Update already
        // treats the horse as mountable.
        HandleCooldown();

        // A Z press with a carrot takes this branch, so on that frame the timer neither drains nor
        // triggers a cooldown.
        if (MountHorse.isMounted == true && canMount == true  && Input.GetKeyDown(KeyCode.Z) && inventory.GetCarrots() > 0)
        {
            GetLinkSprite();

            // A feed that would pass the cap is refused and no carrot is spent. With max 10, a
            // timer at 8.5 would reach 10.5 and is refused, while 8 reaches exactly 10 and is
            // allowed.
            if (rideTimer + 2f <= maxRideTime)
            {
                inventory.AddCarrots(-1);
                AudioSource.PlayClipAtPoint(GameController.Instance.carrot_sound, Camera.main.transform.position);
                rideTimer += 2f;
                UpdateSlider();
             }

        }
             
        
        else if (MountHorse.isMounted == true && canMount == true )
        {   
            
            GetLinkSprite();
            // Standing still or drifting below the threshold does not drain the timer.
            if (rb.linearVelocity.magnitude >= speedThreshold)
            {
              
                rideTimer -= Time.deltaTime;
            }

            // StartCooldown sets canMount to false, so this branch stops running until the
            // cooldown ends.
            if (rideTimer <= 0)
            {
                
                StartCooldown();
            }

            UpdateSlider();
        }
    }

    void HandleCooldown()
    {
        if (isCooldownActive)
        {
            mountCooldownTimer -= Time.deltaTime;
            if (mountCooldownTimer <= 0)
            {
                canMount = true;
                isCooldownActive = false;
                
            }
        }
    }
    /// <summary>
    /// Every step is a fraction of mountCooldownTime: one tilt wait of a fifteenth, then seven
    /// waits of a tenth. With 5 seconds that is about 0.33 + 3.5 = 3.83 seconds, and flipX is reset
    /// only after the last wait.
    /// </summary>
    IEnumerator HorseMadAnimation(){

        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        sr.sprite = mad_sprite1;
        // Facing left mirrors the sprite and tilts it by +25 degrees; any other direction tilts by
        // -25.
        if (ArrowKeyMovement.direction_vector == Vector3.left)
        {
            sr.flipX = true;
            StartCoroutine(RotateOverTime(25, mountCooldownTime/15));
            yield return new WaitForSeconds(mountCooldownTime/15);
        } 
        else{
            StartCoroutine(RotateOverTime(-25, mountCooldownTime/15));
            yield return new WaitForSeconds(mountCooldownTime/15);
        }
        sr.sprite = mad_sprite2;
        yield return new WaitForSeconds(mountCooldownTime/10);
        sr.sprite = mad_sprite1;
        yield return new WaitForSeconds(mountCooldownTime/10);
        sr.sprite = mad_sprite3;
        yield return new WaitForSeconds(mountCooldownTime/10);
        sr.sprite = mad_sprite2;
        yield return new WaitForSeconds(mountCooldownTime/10);
        sr.sprite = mad_sprite1;
        yield return new WaitForSeconds(mountCooldownTime/10);
        sr.sprite = mad_sprite3;
        yield return new WaitForSeconds(mountCooldownTime/10);
        sr.sprite = normal_sprite;
        yield return new WaitForSeconds(mountCooldownTime/10);
        sr.flipX = false;
    }

    /// <summary>
    /// Lerps the z angle to targetAngle and back to upright, each leg over duration, so the whole
    /// motion takes twice duration. HorseMadAnimation waits only one duration, so the return swing
    /// overlaps its next sprites.
    /// </summary>
    IEnumerator RotateOverTime(float targetAngle, float duration)
    {
        float startAngle = transform.eulerAngles.z;
        float elapsedTime = 0f;
        
        // Rotate to the target angle
        while (elapsedTime < duration)
        {
            float newAngle = Mathf.Lerp(startAngle, targetAngle, elapsedTime / duration);
            transform.rotation = Quaternion.Euler(0, 0, newAngle);
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        
        // Ensure we end exactly at the target angle
        transform.rotation = Quaternion.Euler(0, 0, targetAngle);

        // Rotate back smoothly
        elapsedTime = 0f;
        float returnAngle = 0f; // Default upright position
        
        while (elapsedTime < duration)
        {
            float newAngle = Mathf.Lerp(targetAngle, returnAngle, elapsedTime / duration);
            transform.rotation = Quaternion.Euler(0, 0, newAngle);
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        // Ensure final rotation is exactly upright
        transform.rotation = Quaternion.Euler(0, 0, returnAngle);
    }

    /// <summary>
    /// Shows the first walk frame for the last facing direction, so the rider does not animate
    /// while mounted. An unrecognised direction string leaves the sprite unchanged.
    /// </summary>
    void GetLinkSprite(){

        if (ArrowKeyMovement.current_direction == "up")
        {
            LinkSpriteRenderer.sprite = LinkMovement.walkUpSprites[0];
        }
        else if (ArrowKeyMovement.current_direction == "down"){
            LinkSpriteRenderer.sprite = LinkMovement.walkDownSprites[0];
        }
         else if (ArrowKeyMovement.current_direction == "left"){
            LinkSpriteRenderer.sprite = LinkMovement.walkLeftSprites[0];
        }
         else if (ArrowKeyMovement.current_direction == "right"){
            LinkSpriteRenderer.sprite = LinkMovement.walkRightSprites[0];
        }
        
    }
    public void StartTimer()
    {
        
        // During a cooldown the slider is not shown.
        if (canMount == false){
                return;
        }


        HorseTimeSlider.gameObject.SetActive(true);
        UpdateSlider();
    }

    public void StopTimer()
    {
        mount_comp.Dismount();
        HorseTimeSlider.gameObject.SetActive(false);
    }

    public void StartCooldown()
    {
        StopTimer();
    

        playerobj.GetComponent<HitStun>().isInvincible = true;
        AudioSource.PlayClipAtPoint(GameController.Instance.horse_sound, Camera.main.transform.position);
        StartCoroutine(playerobj.GetComponent<HitStun>().TriggerHitStun2());
        


        canMount = false;
        isCooldownActive = true;
        mountCooldownTimer = mountCooldownTime;
        // Refilling to half means every ride after a cooldown starts from the same level as the
        // first one.
        rideTimer = maxRideTime/2;
        StartCoroutine(HorseMadAnimation());
    }

    void UpdateSlider()
    {
        // The null check lets the component run without a slider assigned.
        if (HorseTimeSlider)
            HorseTimeSlider.value = rideTimer;
    }

    /// <summary>
    /// Takes whole seconds only and does not clamp the value to the 0 to maxRideTime range.
    /// </summary>
    public void SetTimer(int timer)
    {
        rideTimer = timer;
    }


}
